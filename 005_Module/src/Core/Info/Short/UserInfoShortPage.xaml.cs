using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MobileFramework.Core;
using MobileFramework.Configuration;


namespace Module.Core.Info.Short
{
    /// <summary>
    /// View: Short Logged-in User Information
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserInfoShortPage : ContentPageEngine
    {

        /// <summary>
        /// View Model
        /// </summary>
        private readonly UserInfoShortViewModel vm;

        /// <summary>
        /// Service
        /// </summary>
        private readonly UserInfoShortService Service;

        /// <summary>
        /// View: Short Logged-in User Information
        /// </summary>
        public UserInfoShortPage(UserInfoShortService service)
        {
            Service = service;
            // Must run before the binding context is set so the XAML controls exist to bind.
            InitializeComponent();
            // The view model takes the page itself; UserInfo stays empty until the page first
            // appears, so bindings show nothing before then.
            BindingContext = vm = new UserInfoShortViewModel(this);
        }


        /// <summary>
        /// On Appearing
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }


        /// <summary>
        /// On Appearing First Time
        /// </summary>
        protected override void OnAppearingFirstTime()
        {
            base.OnAppearingFirstTime();
            // Copied once on first appearance, so later changes to the signed-in user are not
            // shown until a new page is built.
            vm.UserInfo = appEngine.AuthService.UserInfo;
        }

    }
}
