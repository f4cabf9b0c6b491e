/*
 * Configures the app on top of the framework host: how the loader looks, which localizations and
 * loading masks are set at initialization, which user-info data controller is used, and which
 * services and menu entries exist. ApplicationMapping registers login, logout, password change and
 * the flyout shell with moduleMapping.Setup, then links descriptors into the flyout menu. A single
 * gate descriptor is shared by several of these: it is the flyout's first detail page, it is
 * passed by name to logout and password change, and it is the first menu link.
 */
using Xamarin.Forms;

using MobileFramework.Configuration;
using MobileFramework.DataController;
using MobileFramework.Engine;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Picture;
using MobileFramework.Engine.Service;
using MobileFramework.App.Loader;
using MobileFramework.Localization;
using MobileFramework.Core.StandardPage.FlyoutLayout;
using static MobileFramework.Engine.Authentication.DTO.LoginDTO;

using Module.DataController;
using Module.Core.Login;
using Module.Core.Menu.Main;
using Module.Core.AppInformation;
using Module.Core.Privacy;
using Module.Core.Info.Short;
using Module.Core.Gate;
using Xamarin.Forms.Xaml;
using MobileFramework.Core;

namespace MobileApp
{
    public class DrariRix : AppBase
	{
		#region Constructors

		public DrariRix(string urlscheme, string caller) : base(urlscheme, caller) {
		}

        #endregion

        #region Settings

        /// <summary>
        /// Expression-bodied, so each read builds a new options object; IndicatorScale takes 2.5 or
        /// 0 depending on the platform passed to AppPlatform.Switch.
        /// </summary>
        protected override AppLoaderOptions AppLoaderOptions => new AppLoaderOptions() {
            GhostModeOnStart = true,
            ForceHideDialogOnStart = false,
            ImageLight = "Loader.logo.png",
            IndicatorVisible = true,
            IndicatorColorLight = Designer.AccentColor,
            IndicatorScale = AppPlatform.Switch(2.5, 0),
        };

        /// <summary>
        /// Registers the resource class from Resources/Localization, whose keys include the
        /// LABEL_MENU_* strings translated in ApplicationMapping, then sets the loading dialog's
        /// light and dark mask levels.
        /// </summary>
        protected override void Initialize()
		{
			// Add Static Localizations
			Config.AddApplicationLocalizationCoordinate(typeof(Resources.Localization));
            DialogService.Instance.Loading.LightMask = WaitingMaskType.LIGHT50;
            DialogService.Instance.Loading.DarkMask = WaitingMaskType.DARK20;
		}

        /// <summary>
        /// Each read of this property creates a fresh controller instance.
        /// </summary>
        public override IUserInfoDataController UserInfoDataController => new QuasaniaUserInfoDataController();

        #endregion

        #region Mapping & Navigation

        protected override void ApplicationMapping(ModuleMapping moduleMapping, SettingsComposition settingsComposition, IFlyoutMenu flyoutMenu) {

            // Login Services
            IServiceDescriptor loginServDesc = new LoginServiceDescriptor();

            // Main Gate Services
            GateServiceDescriptor gateServDesc = new GateServiceDescriptor();

            // Register Login
            moduleMapping.Setup.AddLoginService(loginServDesc);
            // The same login descriptor serves both as the login service and as the root shown to
            // anonymous users.
            moduleMapping.Setup.AddRootAnonymousService(loginServDesc);

            // Flyout Definition
            var flOptions = new FlyoutLayoutOptions() {
                FirstDetailService = gateServDesc,
                FlyoutLayoutBehavior = FlyoutLayoutBehavior.Popover,
                FlyoutMenuLine1 = ( user, custom ) => user.BusinessName,
            };

            IServiceDescriptor flyoutLayoutServDesc = new FlyoutLayoutServiceDescriptor(flOptions);
            // The flyout layout, opening on the gate page first, becomes the root for logged-in
            // users.
            moduleMapping.Setup.AddRootLoggedService(flyoutLayoutServDesc);

            // Logout
            LogoutServiceDescriptor logoutServDesc = moduleMapping.Setup.AddLogoutService(new LogoutServiceDescriptor(gateServDesc.Name));

            // Password change receives the gate name plus the designer's success button and
            // success icon colours.
            moduleMapping.Setup.AddChangePasswordService(new PasswordChangeServiceDescriptor(
                gateServDesc.Name, Designer.ButtonSuccess, Designer.ActionIconSuccessColor));

            // Register Pages
            moduleMapping.AddDescriptor(gateServDesc);

            // Services
            moduleMapping.AddService(() => new UserInfoShortService(), UserInfoShortService.NAME);

            // Link Pages to Menu
            flyoutMenu.LinkWithDescriptor(gateServDesc, I18n.Translate("LABEL_MENU_GATE"));
            flyoutMenu.LinkWithDescriptor(logoutServDesc, I18n.Translate("LABEL_MENU_LOGOUT"));
            flyoutMenu.LinkWithDescriptor(new SettingsServiceDescriptor(), I18n.Translate("LABEL_MENU_SETTINGS"));

            // The Line() call sits between the account entries and the privacy and information
            // entries.
            flyoutMenu.Line();

            flyoutMenu.LinkWithDescriptor(new PrivacyDiscliamerServiceDescriptor(() => new PrivacyDiclaimerService()), I18n.Translate("LABEL_MENU_PRIVACY"));

            flyoutMenu.LinkWithDescriptor(new AppInformationServiceDescriptor(() => new AppInformationService()), I18n.Translate("LABEL_MENU_INFORMATION"));
        }

        /// <summary>
        /// Only delegates to the base implementation, so the static menu is left unchanged.
        /// </summary>
        protected override MobileMenuRoot DefineStaticMenu(ILoginOutputDTO loginData) {
            return base.DefineStaticMenu(loginData);
        }

        #endregion

        #region External Calls

        /// <summary>
        /// Empty body: no action is taken for incoming URL scheme calls.
        /// </summary>
        public override void OnUrlSchemeAction(string urlscheme, string calller) {

        }

        public override void AppDelegateOpenUrl(string urlscheme) {

        }

        #endregion
    }

}
