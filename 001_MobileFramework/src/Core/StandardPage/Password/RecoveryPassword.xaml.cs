/*
 * Password recovery page whose view model is refreshed from the current login each time the page
 * appears.
 */
using MobileFramework.Configuration;
using MobileFramework.Core.Behavior;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Module;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.Password
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecoveryPasswordPage : ContentPageEngine, IAppExitDisabled
    {
        readonly IAuthService authService;
        readonly RecoveryPasswordViewModel vm;
        public RecoveryPasswordPage(PasswordRecoveryService service) : base(service, null)
        {
            // The auth service is kept once here so OnAppearing can read its login info on every
            // showing.
            authService = appEngine.AuthService;
            InitializeComponent();
            BindingContext = vm = new RecoveryPasswordViewModel(this);
            vm.ButtonDesign = Module.ModuleOptions.GetMapValue("buttonDesign", Designer.ButtonSuccess);
        }
        protected override void OnAppearing()
        {
            // Runs on each appearance, so returning to the page shows the current username and
            // drops any earlier email.
            vm.Username = authService.LoginInfo.Username;
            vm.Email = "";
            base.OnAppearing();
        }
    }
}
