using MobileFramework.App.Loader;
using MobileFramework.Configuration;
using MobileFramework.Core.StandardPage.FlyoutLayout;
using MobileFramework.Core.StandardPage.Settings;
using MobileFramework.DataController;
using MobileFramework.Engine;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Picture;
using MobileFramework.Log;
using Module.Core.Info.Short;
using Module.Core.Login;
using Module.Core.Menu.Main;
using Module.DataController;
using Xamarin.Forms;
using static MobileFramework.Engine.Authentication.DTO.LoginDTO;

namespace MobileApp.Tests
{
    /// <summary>
    /// Another app on the framework, for the tests: it maps the framework pages DrariRix leaves out (password
    /// recovery, grid menu, log history, share app, profile, cache panel; Bootcamp is on in its config).
    /// </summary>
    public class TestApp : AppBase
    {
        public TestApp(string urlscheme, string caller) : base(urlscheme, caller) { }

        protected override AppLoaderOptions AppLoaderOptions => new AppLoaderOptions() { ImageLight = "Loader.logo.png" };

        protected override void Initialize() { }

        public override IUserInfoDataController UserInfoDataController => new QuasaniaUserInfoDataController();

        protected override void ApplicationMapping(ModuleMapping moduleMapping, SettingsComposition settingsComposition, IFlyoutMenu flyoutMenu)
        {
            IServiceDescriptor loginServDesc = new LoginServiceDescriptor();
            moduleMapping.Setup.AddLoginService(loginServDesc);
            moduleMapping.Setup.AddRootAnonymousService(loginServDesc);
            // the login page's recovery link opens it
            moduleMapping.AddDescriptor(new PasswordRecoveryServiceDescriptor(Designer.ButtonSuccess));

            // the grid menu is the first page once logged in; its tiles are the static menu below
            var homeServDesc = moduleMapping.AddService(() => new LoggedMenuService(), LoggedMenuService.NAME);
            moduleMapping.Setup.AddRootLoggedService(new FlyoutLayoutServiceDescriptor(new FlyoutLayoutOptions() {
                FirstDetailService = homeServDesc,
                FlyoutLayoutBehavior = FlyoutLayoutBehavior.Popover,
            }));
            var logoutServDesc = moduleMapping.Setup.AddLogoutService(new LogoutServiceDescriptor(LoggedMenuService.NAME));
            moduleMapping.AddDescriptor(new LogHistoryServiceDescriptor());
            moduleMapping.AddDescriptor(new ShareAppServiceDescriptor(() => "https://example.org/testapp"));
            moduleMapping.AddService(() => new UserInfoShortService(), UserInfoShortService.NAME);

            settingsComposition.Add(typeof(CacheSetupView));

            flyoutMenu.LinkWithDescriptor(homeServDesc, "Home");
            flyoutMenu.LinkWithDescriptor(new SettingsServiceDescriptor(), "Settings");
            flyoutMenu.LinkWithDescriptor(logoutServDesc, "Logout");
        }

        protected override MobileMenuRoot DefineStaticMenu(ILoginOutputDTO loginData)
        {
            var menu = new MobileMenuRoot();
            menu.AddVoice(LogHistoryService.NAME, () => "Log");
            menu.AddVoice(ShareAppService.NAME, () => "Share");
            menu.AddVoice(UserInfoShortService.NAME, () => "Profile");
            return menu;
        }

        /// <summary>
        /// Each login is written to the local log (the log history page lists it) and marks the app's data as updated
        /// (the cache panel's reset clears the marks).
        /// </summary>
        protected override void OnAfterLogin(ILoginInfo loginInfo)
        {
            AppEngine.Instance.LocalLogManager.Track(LogLevel.Info, () => $"Login {loginInfo.Username}");
            AppEngine.Instance.DatabaseContextCollection.AppController.DictionaryContext(service => service.SetLastUpdate("testapp.login"));
        }

        public override void OnUrlSchemeAction(string urlscheme, string caller) { }

        public override void AppDelegateOpenUrl(string urlscheme) { }
    }
}
