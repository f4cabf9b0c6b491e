/*
 * Backs a modal form where the user picks a warehouse, enters a trip number and a trailer plate,
 * and posts them to the configured VerifyAccess web API. All three fields must be filled before
 * anything is sent. Whatever the outcome, the parent list is flagged to reload bookings. On
 * success, the returned record is saved to local history, an expected-load-time alert may follow,
 * and the modal closes. On failure, the server message is shown, a local history row is written
 * with status "---", and the form stays open.
 */
using MobileFramework.Core.ViewModel;
using static Module.DTO.GateDTO;
using Xamarin.Forms;
using MobileFramework.Core.Utility.Binder;
using Module.DTO;
using System.Threading.Tasks;
using MobileFramework.Localization;
using Module.DataContainer;
using MobileFramework.Engine.Service;
using MobileFramework.Validate;
using MobileFramework.Configuration;
using MobileFramework.Engine.Utility;
using Module.Database.Controller;
using MobileFramework.Database.Controller;
using Module.Database.Entity.v1;

namespace Module.Core.Gate
{
    public class GateViewModel : ContentPageViewModelBase<GatePage>
    {
        /// <summary>
        /// The access list view model that opened this form; its BookingReload flag is set after
        /// every response.
        /// </summary>
        public readonly AccessListViewModel Parent;

        protected readonly FilledOutValidator FilledOutValidator = new FilledOutValidator();

        public GateViewModel(GatePage page, AccessListViewModel parent) : base(page)
        {
            this.Parent = parent;

            this.Warehouse = new ActionSheetBinder<WarehouseDTO.OutputDTO>(this)
            {
                Title = I18n.Translate("LABEL_WAREHOUSE"),
                Placeholder = I18n.Translate("PLACEHOLDER_WAREHOUSE"),
                TextCancel = I18n.Translate("BUTTON_CLOSE"),
                DataList = WarehouseDataContainer.Instance.ItemList,
                ItemDescription = x => x.Description,
                SelectionDescription = x => x.Description,
                DirtyEnabled = false
            };
            // With exactly one warehouse available it is preselected, so the user never has to
            // open the action sheet.
            if (WarehouseDataContainer.Instance.ItemList.Count == 1)
            {
                this.Warehouse.Default(0, false);
            }

            // Fields are registered as expressions so Validate reads their current values at
            // submit time.
            this.FilledOutValidator
                .Add(() => this.Warehouse)
                .Add(() => this.TripNumber)
                .Add(() => this.TrailerPlate);
        }

        #region Binding

        public ActionSheetBinder<WarehouseDTO.OutputDTO> Warehouse { get; set; }

        public string TripNumber
        {
            get => this.BindingGet<string>();
            set => this.BindingSetAndDirty(value);
        }

        public string TrailerPlate
        {
            get => this.BindingGet<string>();
            set => this.BindingSetAndDirty(value);
        }

        #endregion

        /// <summary>
        /// Dirty tracking only comes from TripNumber and TrailerPlate, because the warehouse binder
        /// has DirtyEnabled turned off.
        /// </summary>
        internal bool CheckDirtyAndCanClose()
        {
            return base.DefaultCheckDirtyAndCanClose();
        }

        public Command VerifyAccessCommand => this.BindedCommand(() => {
            // The whole submission body runs through DoubleClickAutoOff, with the 500 argument
            // given at its end.
            this.DoubleClickAutoOff(() => { 
                if (!this.FilledOutValidator.Validate())
                {
                    DialogService.Instance.Alert(this.Title, I18n.Translate("MESSAGE_PAGE_NOT_FILLED_OUT"));
                    return;
                }

                // Validation has passed, so the selected warehouse and the plate are set here; the
                // plate is upper-cased before sending.
                var inputDTO = new VerifyAccessInputDTO()
                {
                    WarehouseCode = this.Warehouse.SelectedItem.Code,
                    TripNumber = this.TripNumber,
                    TrailerPlate = this.TrailerPlate.ToUpper()
                };

                const string CONFIG_URL = "Gate.VerifyAccess";
                // The same config key builds the URL and labels the log lines below.
                var x = this.appEngine
                    .HttpRequest<VerifyAccessOutputDTO>(Config.ConfigData.Server.WebApi.BuildUrl(CONFIG_URL));

                // The callback runs once the response arrives; the returned task is handed to the
                // loading dialog at the end.
                Task task = x.DoPostAsync(inputDTO, (result) =>
                {
                    // This is set before checking validity, so the parent reloads after both
                    // success and failure.
                    this.Parent.BookingReload = true;

                    if (result.IsValid)
                    {
                        logger.Info(() => $"'{CONFIG_URL}', applied with success!");
                        
                        var data = result.ResponseData;
                        GateContextController.Instance.AccessRequestHistoryContext(context =>
                        {
                            // The server's record is stored with InsertOrUpdate, keeping local
                            // history aligned with what the server returned.
                            context.InsertOrUpdate(data);
                        });


                        // Only this status code triggers the expected-load-time alert.
                        if (data.Status == "020")
                        {
                            GateService.AlertExpectedLoadTime(data.ExpectedLoadTime, this.Title);
                        }

                        Page.ModalCloseAsync();
                    }
                    else
                    {
                        logger.Error(() => $"Error for call '{CONFIG_URL}'", false);
                        DialogService.Instance.Alert(this.Title, result.Message);

                        GateContextController.Instance.AccessRequestHistoryContext(context =>
                        {
                            // The failure row mirrors the form values, trimmed and upper-cased as
                            // in the request, and stores the server message under the placeholder
                            // status "---".
                            var o = new AccessRequestHistory()
                            {
                                WarehouseCode = this.Warehouse.SelectedItem.Code,
                                WarehouseDescription = this.Warehouse.SelectedItem.Description,
                                TrailerPlate = TrailerPlate?.ToUpper().Trim(),
                                TripNumber = TripNumber?.Trim(),
                                Status = "---",
                                Message = result.Message?.Trim(),
                                UserName = appEngine.AuthService.LoginInfo.Username.ToUpper()
                            };

                            context.Insert(o, true);
                        });
                    }
                });

                // Shows the loading dialog until the post and its callback finish.
                DialogService.Instance.Loading.StartTaskWithWaiting(task);
            }, 500);

        }, "VerifyAccessCommand");

    }
}
