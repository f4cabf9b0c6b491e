/*
 * Shows a gate screen whose view model, built from this page and the parent access-list view
 * model, serves as both the binding source and the close guard. The starter opens it by adding the
 * warehouse container's loader action to its Initialize list.
 */
using Module.DataContainer;
using static Module.DTO.WarehouseDTO;
using MobileFramework.Engine.PageNavigation;
using MobileFramework.Engine.Utility;
using MobileFramework.Core;
using Xamarin.Forms.Xaml;

namespace Module.Core.Gate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GatePage : ContentPageEngine
    {
        private readonly GateViewModel vm;

        public GatePage(AccessListViewModel parent)
        {
            InitializeComponent();

            // The view model is kept in a field so the close check can reach it without casting
            // BindingContext.
            BindingContext = vm = new GateViewModel(this, parent);

            // The lambda calls the view model each time it runs, so the close check always uses
            // the view model's current dirty state.
            CanClose = () => vm.CheckDirtyAndCanClose();
        }

        protected override void OnAppearingFirstTime()
        {
            base.OnAppearingFirstTime();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        #region Open page
        internal static PageStarter Starter()
        {
            return new PageStarter()
            {
                Initialize = list =>
                {
                    // Only the warehouse loader is queued, and the lifecycle overrides above do no
                    // loading of their own.
                    list.Add(WarehouseDataContainer.Instance.LoaderAction());
                }
            };
        }
        #endregion
    }
}
