/*
 * Bootstraps the app. The host assigns the public hook properties, then Go builds and initializes
 * the AppEngine. Go then lets the app register its modules, settings and menu, adds the
 * framework's own services and settings views, and passes any URL scheme to the app. Afterwards it
 * starts navigation through the auth service, reports the launch referrer, and queues an analytics
 * flush when the configuration asks for one.
 */
using System;
using System.Collections.Generic;
using MobileFramework.Configuration;
using MobileFramework.Core.Bootcamp;
using MobileFramework.Core.StandardPage.FlyoutLayout;
using MobileFramework.Engine.Authentication;
using static MobileFramework.Engine.Authentication.DTO.LoginDTO;
using MobileFramework.Engine.Module;
using MobileFramework.Core.StandardPage.Settings;
using MobileFramework.Engine.Analytics;
using MobileFramework.Engine.PushMessage;
using MobileFramework.DataController;
using MobileFramework.Engine.Picture;
using MobileFramework.Engine.Utility;
using MobileFramework.Localization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileFramework.Engine
{
    public class AppStart
    {
        private readonly Application app;
        private readonly string urlscheme;
        private readonly string caller;

        /// <summary>
        /// The getter is private: only Go reads this, and it calls the delegate directly, so the
        /// app must assign it. A failure here is logged by Go's catch.
        /// </summary>
        public Action<ModuleMapping, SettingsComposition, IFlyoutMenu> ApplicationMappingAction { private get; set; }

        public Func<ILoginOutputDTO, MobileMenuRoot> DefineStaticMenuAction { internal get; set; }

        public Action<string, CancelToken> OnBeforeLoginEvent { internal get; set; }

        public Action<ILoginInfo> OnAfterLoginEvent { internal get; set; }

        public Action<string, CancelToken> OnBeforeValidateTokenEvent { internal get; set; }

        public Action<ILoginInfo> OnAfterValidateTokenEvent { internal get; set; }

        public Action<ILoginInfo, CancelToken> OnBeforeLogoutEvent { internal get; set; }

        public Action OnAfterLogoutEvent { internal get; set; }

        /// <summary>
        /// Returning null from any of the three factories selects the framework's default
        /// implementation in AppEngine.Initialize.
        /// </summary>
        public Func<AppEngine, Func<ILoginOutputDTO, MobileMenuRoot>, IAuthService> CustomAuthServiceInitializeFunction { internal get; set; }

        public Func<AppEngine, IAnalyticsManager> CustomAnalyticsManagerInitializeFunction { internal get; set; }

        public Func<AppEngine, IPushMessageManager> CustomPushManagerInitializeFunction { internal get; set; }

        public IUserInfoDataController CustomUserInfoDataController { get; set; }

        /// <summary>
        /// Receives the URL scheme and the caller given to the constructor. It is called only when
        /// the scheme is non-blank.
        /// </summary>
        public Action<string, string> ApplicationOnUrlSchemeAction { private get; set; }

        public AppStart(Application app, string urlscheme, string caller)
        {
            this.app = app;
            this.urlscheme = urlscheme;
            this.caller = caller;
        }

        public void Go()
        {
            // Construction and Initialize run outside the try, so a failure there is not caught by
            // Go.
            AppEngine appEngine = new AppEngine(app).Initialize(this);

            var logger = appEngine.logger;

            try
            {
                // Recupero il menu builder
                var mappingEngine = appEngine.ModuleMapping;
                var settingsComposition = appEngine.SettingsComposition;
                var flyouMenu = appEngine.FlyoutMenu;

                // Registrazione mapping module app
                logger.Info(() => "Call App.ApplicationMapping(moduleMapping, settingsComposition, flyoutMenu) for registering AppModule/Service");
                // The app's own mappings are registered before the framework's built-in
                // descriptors and setting views.
                ApplicationMappingAction(mappingEngine, settingsComposition, flyouMenu);

                // Registrazione mapping di base
                mappingEngine.AddDescriptor(new DummyServiceDescriptor());
                mappingEngine.AddDescriptor(new MessageListServiceDescriptor());

                // Registrazione mappind di base dei settings
                settingsComposition.SetFirst(typeof(ThemeSetupView), true);
                settingsComposition.SetFirst(typeof(LocalizationSetupView), true);

                mappingEngine.AddDescriptor(new SettingsServiceOnlyAnonymousDescriptor());
                mappingEngine.AddDescriptor(new SettingsServiceDescriptor());

                // The bootcamp theme menu entry is added only in a localhost configuration with
                // the bootcamp flag set.
                if (Config.IsLocalhost && Config.ConfigData.App.Bootcamp)
                {
	                flyouMenu.Spacer(3);
	                flyouMenu.LinkWithDescriptor(new BootcampThemeServiceDescriptor(),
		                I18n.Translate("LABEL_MENU_BOOTCAMP_THEME"),
		                new PictureFont(FontFamily.MaterialDesignIcons, "\U000F0831")
	                );
                }

                if (!String.IsNullOrWhiteSpace(urlscheme))
                {
                    // Custom mapping
                    logger.Info(() => "Call App.OnUrlSchemeAction(AppEngine) for custom mapping");
                    ApplicationOnUrlSchemeAction(urlscheme, caller);
                }
            }
            catch (Exception e)
            {
                // Errors in mapping or URL-scheme handling are logged, and start-up still
                // continues to navigation.
                logger.Error(() => "Error in module AppStart", e, true);
            }

            // Start navigation            
            logger.Info(() => "Application, start navigation");
            appEngine.AuthService.ValidateCachedDataAndStartNavigation();

            try
            {
                var eventDictionary = new Dictionary<string, string>();

                // The referrer host is the lowercased platform name when no caller was given,
                // otherwise the caller; for example, with no caller on Android it becomes
                // "android". The custom analytics event is sent only when a caller is present, the
                // Azure event always, and any error here is ignored.
                if (String.IsNullOrWhiteSpace(caller))
                {
                    eventDictionary.Add("host", DeviceInfo.Platform.ToString().ToLower());
                }
                else
                {
                    eventDictionary.Add("host", caller);


                    logger.TrackAnalyticsCustomEvent("referrer", eventDictionary);
                }

                logger.TrackAzureEvent("Referrer", eventDictionary);
            }
            catch (Exception)
            {
                // ignored
            }

            // The flush is only queued here; it runs when the manager's queue is started.
            if (Config.ConfigData.Analytics.FlushOnStart)
            {
                appEngine.AsyncActionManager.Add(()=> {
                    logger.Info(() => "Analytics data: sendBufferDataAsync in application start");
                    appEngine.AnalyticsManager.SendBufferDataAsync();
                }, "Analytics");
            }
        }
    }
}
