/*
 * Turns stored access-request history rows into list cells and lets the user verify a row's status
 * against a web API. Each row's status code picks an icon glyph and colour. A blank truck plate
 * gets a placeholder, and the expected load time is formatted for display. LoadData runs only
 * while BookingReload is true. It then queries the gate context for the last 30 days into
 * SetupData, inside a waiting dialog on an async action. VerifyStatusCommand posts the tapped row,
 * upserts the response locally, and sets BookingReload and reloads when the status or load time
 * changed.
 */
using Module.Database.Controller;
using Module.Database.Entity.v1;
using Module.Database.EntityService;
using static Module.DTO.GateDTO;
using MobileFramework.Configuration;
using MobileFramework.Core.ViewModel;
using MobileFramework.Database.Controller;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using MobileFramework.Http;
using MobileFramework.Http.Authenticator;
using MobileFramework.Localization;
using Xamarin.Forms;
using MvvmHelpers;

namespace Module.Core.Gate
{
    public class AccessListViewModel : ListViewModelBase<AccessListPage, AccessListCellViewModel, AccessRequestHistory>
    {
        public AccessListViewModel(AccessListPage page) : base(page)
        {
        }

        public bool PageVisible { get; internal set; }

        /// <summary>
        /// Creates one cell view model per entity and fills its display fields from the entity; the
        /// index argument is not read here.
        /// </summary>
        protected override AccessListCellViewModel BuildListItem(AccessRequestHistory entity, int index)
        {
            AccessListCellViewModel model = new AccessListCellViewModel(entity, this);

            switch (entity.Status)
            {
                // Each listed code, or group of codes, shares one glyph and one hex colour; any
                // other value falls to the default case, and so does a null status, because a
                // switch on a null string matches no case label.
                case "---":
                    model.StatusIconName = "\uDB80\uDC26";
                    model.StatusIconColor = Designer.Support.FromHex("#db0000").Value;
                    break;
                case "000":
                    model.StatusIconName = "\uDB80\uDCF6";
                    model.StatusIconColor = Designer.ActionIconDefaultColor;
                    break;
                case "010":
                case "020":
                    model.StatusIconName = "\uDB81\uDDE0";
                    model.StatusIconColor = Designer.Support.FromHex("#4fc427").Value;
                    break;
                case "030":
                case "040":
                case "050":
                case "055":
                case "060":
                    model.StatusIconName = "\uDB80\uDC28";
                    model.StatusIconColor = Designer.Support.FromHex("#f08800").Value;
                    break;
                default:
                    model.StatusIconName = "\uDB80\uDED7";
                    model.StatusIconColor = Designer.ActionIconDefaultColor;
                    break;
            }

            // Null, empty or whitespace-only plates show a fixed run of question marks instead.
            model.TruckPlate = string.IsNullOrWhiteSpace(entity.TruckPlate) ? "???????" : entity.TruckPlate;

            // Comparison is against the device's local date, so a time falling today shows as only
            // hours and minutes, like "14:05", while any other day adds the year-month-day part
            // before it.
            if (entity.ExpectedLoadTime != null)
            {
                // Check if date is today -> set time only
                if (entity.ExpectedLoadTime.Value.Date == System.DateTime.Now.Date)
                {
                    model.ExpectedLoadTime = entity.ExpectedLoadTime.Value.ToString("HH:mm");
                }
                else
                {
                    model.ExpectedLoadTime = entity.ExpectedLoadTime.Value.ToString("yyyy-MM-dd HH:mm");
                }
            }
            else
            {
                // With no expected time the cell shows the translated LABEL_UNKNOWN text.
                model.ExpectedLoadTime = I18n.Translate("LABEL_UNKNOWN");
            }

            return model;
        }

        public override void LoadData()
        {
            // Guard: nothing is reloaded unless BookingReload is true; VerifyStatusCommand sets it
            // before calling this method.
            if (!BookingReload)
            {
                return;
            }

            // Search state is reset before fresh data is assigned.
            ResetSearchData(false);
            // The query runs through AppEngine.AsyncAction inside the loading dialog's waiting
            // task, and its result is written to SetupData.
            AppEngine.AsyncAction(
                () => DialogService.Instance.Loading.StartTaskWithWaiting(() =>
                {
                    SetupData = GateContextController.Instance.AccessRequestHistoryContext(
                        context => context.GetAccessList(30)
                    );
                })
            );
        }

        /// <summary>
        /// Left empty, so a data-change notification does no extra work in this view model.
        /// </summary>
        public override void OnDataChange(System.Collections.Generic.List<AccessRequestHistory> data, int total)
        {
        }

        /// <summary>
        /// Opens GatePage modally through DoubleClickAutoOff, passing this view model to the new
        /// page.
        /// </summary>
        public Command GateCheckCommand => BindedCommand(() =>
        {
            DoubleClickAutoOff(() =>
            {
                appEngine.Navigation.GoToModal(
                    () => new GatePage(this),
                    GatePage.Starter()
                );
            });
        });

        public Command VerifyStatusCommand => BindedCommand<AccessRequestHistory>(item =>
        {
            DoubleClickAutoOff(() =>
            {
                // Rows with status "---" or no trip date return early, so no request is sent for
                // them.
                if (item.Status == "---" || item.TripDate == null)
                {
                    return;
                }

                // The request copies the row's identifying fields and the logged-in username in
                // upper case.
                VerifyAccessInputDTO postData = new VerifyAccessInputDTO
                {
                    WarehouseCode = item.WarehouseCode,
                    TripNumber = item.TripNumber,
                    TrailerPlate = item.TrailerPlate,
                    TripDate = item.TripDate,
                    UserName = appEngine.AuthService.LoginInfo.Username.ToUpper(),
                };

                var CONFIG_URL = "Gate.VerifyAccess";

                // The endpoint URL comes from the configured web API base combined with the
                // "Gate.VerifyAccess" key.
                IHttpRestRequest<VerifyAccessOutputDTO> httpRequest =
                    appEngine.HttpRequest<VerifyAccessOutputDTO>(Config.ConfigData.Server.WebApi.BuildUrl(CONFIG_URL));

                DialogService.Instance.Loading.StartTaskWithWaiting(
                    httpRequest.DoPostAsync(postData, result =>
                    {
                        // On a valid result, the response is logged, stored locally, and may
                        // trigger an alert and a reload.
                        if (result.IsValid)
                        {
                            logger.Info(() =>
                            {
                                return $"'{CONFIG_URL}', applied with success!";
                            });

                            VerifyAccessOutputDTO data = result.ResponseData;
                            GateContextController.Instance.AccessRequestHistoryContext(
                                context =>
                                {
                                    context.InsertOrUpdate(data);
                                });

                            // Only status "020" raises the expected-load-time alert, titled with
                            // the page title.
                            if (data.Status == "020")
                            {
                                GateService.AlertExpectedLoadTime(data.ExpectedLoadTime, Title);
                            }

                            // Compares the tapped row's old values with the response; any
                            // difference sets BookingReload so LoadData's guard lets the reload
                            // through.
                            if (item.ExpectedLoadTime != data.ExpectedLoadTime || item.Status != data.Status)
                            {
                                BookingReload = true;
                                LoadData();
                            }
                        }
                        else
                        {
                            // On an invalid result, the error is logged and the server's message
                            // is shown, and local data is left unchanged.
                            logger.Error(() =>
                            {
                                return $"Error for call '{CONFIG_URL}'";
                            });

                            DialogService.Instance.Alert(Title, result.Message);
                        }
                    })
                );
            });
        });
    }
}
