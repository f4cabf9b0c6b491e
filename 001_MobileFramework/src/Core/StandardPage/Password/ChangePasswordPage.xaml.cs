/*
 * Lets the signed-in user change their password. The constructor takes the auth service and its
 * password rules and binds a new view model to the page. It also styles the button and action icon
 * from module options, with success defaults. Each time the page appears, the fields are reset and
 * localized password rule labels are filled in.
 */
using MobileFramework.Configuration;
using MobileFramework.Configuration.Design;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Module;
using MobileFramework.Localization;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.Password
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPageEngine, IAppExitDisabled
    {
        private readonly IAuthService authService;
        private readonly PasswordRules rules;
        private readonly ChangePasswordViewModel vm;

        public ChangePasswordPage(PasswordChangeService service) : base(service)
        {
            // appEngine is only usable after the base constructor has run with the service.
            authService = appEngine.AuthService;
            rules = authService.UserInfo.PasswordRules;

            InitializeComponent();

            BindingContext = vm = new ChangePasswordViewModel(this, service);

            // Configurazione
            vm.ButtonDesign = Module.ModuleOptions.GetMapValue("buttonDesign", Designer.ButtonSuccess);

            vm.ActionIconColor = Module.ModuleOptions.GetMapValue("actionIconColor", Designer.ActionIconSuccessColor);
        }

        protected override void OnAppearing()
        {
            // The old password comes from the stored login info, and the new and confirm fields
            // are cleared on every appearance.
            vm.OldPassword = authService.LoginInfo.Password;
            vm.NewPassword = "";
            vm.ConfirmPassword = "";

            vm.ShowRules = false;

            // Rule 1 is always shown, filled with the minimum and maximum length, for example 8
            // and 16.
            vm.Rule1 = I18n.TranslateFormat("LABEL_PASSWORD_RULE1", rules.MinLength.ToString(), rules.MaxLength.ToString());
            vm.ShowRule1 = true;

            vm.Rule2 = I18n.Translate("LABEL_PASSWORD_RULE2");
            vm.ShowRule2 = rules.NumberMandatory;

            vm.Rule3 = I18n.Translate("LABEL_PASSWORD_RULE3");
            vm.ShowRule3 = rules.LowerCaseMandatory;

            vm.Rule4 = I18n.Translate("LABEL_PASSWORD_RULE4");
            vm.ShowRule4 = rules.UpperCaseMandatory;

            vm.Rule5 = I18n.TranslateFormat("LABEL_PASSWORD_RULE5", "@#?!");
            vm.ShowRule5 = rules.SpecialCharMandatory;

            vm.Rule6 = I18n.TranslateFormat("LABEL_PASSWORD_RULE6", rules.LastDifferent.ToString());
            // A LastDifferent of zero hides rule 6.
            vm.ShowRule6 = rules.LastDifferent > 0;

            base.OnAppearing();
        }

        public void OpenCloseDetail(object sender, EventArgs parameters)
        {
            // Each call flips the rules panel, so a second tap collapses it again.
            vm.ShowRules = !vm.ShowRules;
        }
    }
}
