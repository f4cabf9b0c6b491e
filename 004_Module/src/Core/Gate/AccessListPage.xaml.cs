/*
 * Code-behind for a page that creates its view model and version helper once, checks for a new app
 * version on first display, and reloads the view model's data each time the page appears, keeping
 * the view model's visibility flag in step with the page.
 */
using System;
using MobileFramework.Engine.Service;
using MobileFramework.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Module.Core.Gate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccessListPage
    {
        #region Private member
        readonly AccessListViewModel vm;

        readonly MobileFramework.App.Version.AppVersionHelper
            appVersionHelper;
        #endregion


        #region Constructors
        public AccessListPage(GateService service)
        {
            EnableBackButtonOverride = false;
            InitializeComponent();
            // initialize view model
            BindingContext = vm = new AccessListViewModel(this);

            appVersionHelper = new MobileFramework.App.Version.AppVersionHelper(this);

            // Set in the constructor, so it is already true when OnAppearing first calls LoadData.
            vm.BookingReload = true;

            DialogService.Instance.Loading.GhostMode = false;
        }
        #endregion

        protected override void OnAppearingFirstTime()
        {
            base.OnAppearingFirstTime();
            // Runs only on the first appearance, passing a ten-second span.
            appVersionHelper.CheckNewVersion4Main(TimeSpan.FromSeconds(10));
        }


        protected override void OnAppearing()
        {
            // Set before base.OnAppearing and LoadData run, so the flag is already true while they
            // execute.
            vm.PageVisible = true;

            base.OnAppearing();
            vm.LoadData();
        }

        protected override void OnDisappearing()
        {
            vm.PageVisible = false;
            base.OnDisappearing();
        }
    }
}
