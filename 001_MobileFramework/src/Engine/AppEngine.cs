/*
 * Central service hub of the app. One instance is built from the Xamarin.Forms Application and
 * published through the static Instance property. The constructor creates the parts that do not
 * depend on configuration: file access, navigation, UI helper, module mapping, settings
 * composition and menu. Initialize, called by AppStart with its hooks, later adds the
 * configuration-dependent services (database, logging, device info, authentication, analytics,
 * push), so those properties are null until it runs. Static helpers wrap Xamarin.Essentials
 * main-thread dispatch and start background tasks with an optional delay and cancellation, and
 * HttpRequest assembles REST requests from the address helper, device info, version manager and
 * auth service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MobileFramework.Http;
using MobileFramework.Configuration;
using MobileFramework.Database.Context;
using MobileFramework.Database.Recovery.Service;
using MobileFramework.DataController;
using MobileFramework.Engine.Analytics;
using MobileFramework.Engine.Log;
using MobileFramework.Engine.PushMessage;
using MobileFramework.Engine.Utility;
using MobileFramework.Localization;
using Xamarin.Forms;
using MobileFramework.App.Version;
using MobileFramework.Log;
using MobileFramework.Core.StandardPage.FlyoutLayout;
using MobileFramework.Engine.Authentication;
using MobileFramework.Engine.Helper;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Service;
using MobileFramework.OnPlatform;
using MobileFramework.Resources;
using Xamarin.Essentials;

namespace MobileFramework.Engine
{
    /// <summary>
    /// Set up in two phases: the constructor builds the configuration-independent members and
    /// Initialize adds the rest. Members assigned in Initialize must not be read before it has run.
    /// </summary>
    public class AppEngine
    {
        /// <summary>
        /// Current app instance
        /// </summary>
        public readonly Application CurrentApp;

        /// <summary>
        /// File manager, chosed platform
        /// </summary>
        public readonly IFile File;

        public readonly IFileUtilities FileUtilities;

        /// <summary>
        /// Mapping (view, viewModel, service) of application. Use <see cref="ModuleMapping.AddDescriptor"/> for add.
        /// </summary>
        public readonly ModuleMapping ModuleMapping;

        /// <summary>
        /// Mapping for settings view. Use setting.MapSetting(config).MapSetting(year), ecc.
        /// </summary>
        public readonly SettingsComposition SettingsComposition;

        /// <summary>
        /// Menu definition. Use <see cref="IFlyoutMenu.AddCustom"/> for add item.
        /// item (e.g. menu.AddItem()..LinkWith(...) )
        ///  - AddItem, AddItemSurvey, AddItemListSurvey, AddItemProfile -
        /// AddSectionAction, AddSectionData, AddSeparator
        /// </summary>
        public readonly IFlyoutMenu FlyoutMenu;

        public readonly UIHelper UIHelper;

        /// <summary>
        /// Holds the shared Logger.Instance taken in the constructor, not a logger owned by this
        /// engine.
        /// </summary>
        public readonly ILogger logger;

        /// <summary>
        /// Instance
        /// </summary>
        public static AppEngine Instance { get; private set; }

        /// <summary>
        /// Background queue of start-up actions, run one after another. AppStart.Go adds the
        /// analytics flush to it.
        /// </summary>
        public AppStartAsyncActionManager AsyncActionManager;

        public AppEngine(Application app)
        {
            // Published before anything else is built, so AppEngine.Instance already points at
            // this engine while the other constructor objects, which receive this engine, are
            // created. Building a second engine replaces it.
            Instance = this;

            CurrentApp = app;

            logger = Logger.Instance;

            VersionManager = new AppVersionManager(this);

            File = FileService.Instance;
            FileUtilities = new FileUtilities(this);

            Navigation = new Navigation(this);

            UIHelper = new UIHelper(this);

            ModuleMapping = new ModuleMapping();
            SettingsComposition = new SettingsComposition();
            FlyoutMenu = new FlyoutMenu();

            // Registers the framework's Localization resource type with I18n. AppStart.Go later
            // translates its bootcamp menu label through I18n.
            I18n.LoadLocalizationCoordinate(typeof(MobileFramework.Resources.Localization));
            AsyncActionManager = new AppStartAsyncActionManager();
        }

        /// <summary>
        /// App instance cast to startable interface.
        /// </summary>
        public IAppStartable StartableApp => CurrentApp as IAppStartable;


        /// <summary>
        /// Database context, initialized when app start.
        /// </summary>
        public IDatabaseContextCollection DatabaseContextCollection { get; private set; }
        
        /// <summary>
        /// Informazioni sul device (es. UUID, platform, model).
        /// </summary>
        public IAppDeviceInfo AppDeviceInfo { get; private set; }

        /// <summary>
        /// Version management (update and loadFromPreference remote)
        /// </summary>
        public IAppVersionManager VersionManager { get; private set; }

        /// <summary>
        /// Autentication service. Retrieve token and user data.
        /// </summary>
        public IAuthService AuthService { get; private set; }

        public AddressHelper AddressHelper { get; private set; }

        public IAnalyticsManager AnalyticsManager { get; private set; }

        public ILogManager LocalLogManager { get; private set; }

        public IPushMessageManager PushMessageManager { get; private set; }

        public Navigation Navigation { get; private set; }

        /// <summary>
        /// Reads AuthService directly, so it throws a NullReferenceException until Initialize has
        /// assigned the service.
        /// </summary>
        public bool IsLogged => AuthService.IsAuthenticated;

        /// <summary>
        /// Initialize assigns this only when AppStart supplies a custom controller; otherwise it
        /// stays null.
        /// </summary>
        public IUserInfoDataController UserInfoDataController { get; internal set; }

        /// <summary>
        /// Builds the configuration-dependent services in dependency order and returns this engine,
        /// so the call can be chained after the constructor as AppStart.Go does. The custom factory
        /// delegates from AppStart are invoked directly, so each must be assigned.
        /// </summary>
        internal AppEngine Initialize(AppStart appStart)
        {
            logger.Info(() => "AppEngine configuration start");

            // Setup azure mobile
            SetupAzureMobileAsync();

            // Setup and start database
            DatabaseContextCollection = new DatabaseContextCollection()
                .OpenDefaultContext();

            // Require recovery
            if (Config.ConfigData.App.SQLite.Recovery)
            {
                // Recovery runs after the default context has been opened, and only when the
                // SQLite recovery flag is set in the configuration.
                DatabaseManagerRecovery.Do();
            }

            LocalLogManager = new LocalLogManager(this);
            
            // address helper
            AddressHelper = new AddressHelper();

            // Setup device info
            AppDeviceInfo = new AppDeviceInfo(this);

            // Setup auth
            AuthService =
                appStart.CustomAuthServiceInitializeFunction.Invoke(this, appStart.DefineStaticMenuAction) ??
                new AuthService(this, appStart.DefineStaticMenuAction).LoadFromStorage();
            // AuthService is the custom initializer's result or, when that returns null, the
            // built-in service restored from storage. The lifecycle hooks below are copied from
            // AppStart onto whichever service was chosen.
            AuthService.BeforeLogin = appStart.OnBeforeLoginEvent;
            AuthService.AfterLogin = appStart.OnAfterLoginEvent;
            AuthService.BeforeValidateToken = appStart.OnBeforeValidateTokenEvent;
            AuthService.AfterValidateToken = appStart.OnAfterValidateTokenEvent;
            AuthService.BeforeLogout = appStart.OnBeforeLogoutEvent;
            AuthService.AfterLogout = appStart.OnAfterLogoutEvent;

            // User info controller
            if (appStart.CustomUserInfoDataController != null)
            {
                UserInfoDataController = appStart.CustomUserInfoDataController;
                // The controller's change-user callback is registered through the chosen auth
                // service.
                AuthService.RegisterActionOnChangeUser(appStart.CustomUserInfoDataController.OnChangeUserAction);
            }

            // Setup analytics
            AnalyticsManager = appStart.CustomAnalyticsManagerInitializeFunction.Invoke(this) ??
                               new AnalyticsManager(this);
            

            // Setup pushmessage
            PushMessageManager = appStart.CustomPushManagerInitializeFunction.Invoke(this) ??
                                 new PushMessageManager(this).Initialize();

            // Analytics and push follow the same pattern as auth: a null result from the custom
            // factory falls back to the built-in manager, and the default push manager is
            // initialized immediately.
            logger.Info(() => "AppEngine configuration completed");

            return this;
        }

        public static void BeginInvokeOnMainThread(Action action)
        {
            // A null action is dropped silently instead of being queued on the UI thread.
            if(action == null) 
                return;
            
            MainThread.BeginInvokeOnMainThread(action);
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            return MainThread.InvokeOnMainThreadAsync(action);
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            return MainThread.InvokeOnMainThreadAsync(func);
        }

        public static bool IsMainThread
        {
            get
            {
                return MainThread.IsMainThread;
            }
        }

        /// <summary>
        /// Starts the action on the default task scheduler without waiting for it. The task is not
        /// returned, so the caller never sees its outcome.
        /// </summary>
        public static void AsyncAction(Action action)
        {
            Task task = new Task(action);
            task.Start();
        }
        
        public static void AsyncAction(Action action, CancellationToken cancellationToken)
        {
            // Cancelling the token before the task begins executing keeps the action from running.
            Task task = new Task(action, cancellationToken);
            task.Start();
        }

        /// <summary>
        /// Dispatches on an optional delay: a value goes to the TimeSpan overload, which itself
        /// treats zero or negative as no delay, and null starts the action immediately.
        /// AppStartAsyncActionManager.Start uses this overload.
        /// </summary>
        public static void AsyncAction(Action action, TimeSpan? delay = null)
        {
            if (delay != null)
            {
                AsyncAction(delay.Value, action);
                return;
            }

            AsyncAction(action);
        }
        [Obsolete("Use AsyncAction(TimeSpan timespan, Action action)")]
        public static void AsyncAction(int millisecondsDelay, Action action)
        {
            // Converts the milliseconds and forwards them; for example, 1500 becomes a 1.5 second
            // TimeSpan.
            AsyncAction(TimeSpan.FromMilliseconds(millisecondsDelay), action);
        }

        public static void AsyncAction(TimeSpan delay, Action action)
        {
            // Zero or negative delays skip Task.Delay and start the action straight away.
            if (delay.TotalMilliseconds <= 0)
            {
                AsyncAction(action);
                return;
            }

            // The try covers only scheduling the task. The delay and the action run inside the
            // task, so an exception from the action does not reach this catch.
            try
            {
                Task.Run(async () =>
                {
                    Logger.Instance.Trace(() => "AsyncAction: start with delay " + delay.TotalMilliseconds + " milliseconds");
                    await Task.Delay(delay);
                    action();
                });
            }
            catch (Exception e)
            {
                Logger.Instance?.Error(() => $"AsyncAction: error starting task with delay", e, false);
            }
        }

        public static void AsyncAction(TimeSpan delay, Action action, CancellationToken cancellationToken)
        {
            if (delay.TotalMilliseconds <= 0)
            {
                AsyncAction(action, cancellationToken);
                return;
            }

            try
            {
                Task.Run(async () =>
                {
                    Logger.Instance.Trace(() => "AsyncAction: start with delay " + delay.TotalMilliseconds + " milliseconds");
                    // If the token is cancelled during the wait, Task.Delay throws and the action
                    // is skipped. Passing the same token to Task.Run keeps the task from starting
                    // at all when the token is already cancelled.
                    await Task.Delay(delay, cancellationToken);
                    action();
                }, cancellationToken );
            }
            catch (Exception e)
            {
                Logger.Instance?.Error(() => $"AsyncAction: error starting task with delay", e, false);
            }
        }

        /// <summary>
        /// True if application is in background in foreground.
        /// </summary>
        public static bool IsBackground { get; set; }

        /// <summary>
        /// Return true if app is android platform.
        /// </summary>
        [Obsolete("Use PlaAppPlatformtform.Android")]
        public static bool AndroidPlatform => AppPlatform.Android;

        /// <summary>
        /// Return true if app is iOS platform.
        /// </summary>
        [Obsolete("Use AppPlatform.iOS")]
        public static bool iOSPlatform => AppPlatform.iOS;
       
        /// <summary>
        /// Swith for runtime platform. Default is execute _default method
        /// </summary>
        /// <param name="iOS"></param>
        /// <param name="android"></param>
        /// <param name="_default"></param>
        [Obsolete("Use AppPlatform.Switch(...)")]
        public static void PlatformSwitch(Action iOS = null, Action android = null, Action _default = null)
        {
            AppPlatform.Switch(iOS, android, _default);
        }

        /// <summary>
        /// Switch for runtime platform. Default is execute Android method.
        /// </summary>
        /// <param name="iOS"></param>
        /// <param name="android"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        [Obsolete("Use AppPlatform.Switch(...)")]
        public static T PlatformSwitch<T>(T iOS, T android)
        {
            // AppPlatform.Switch returns the android value on every platform other than iOS.
            return AppPlatform.Switch<T>(iOS, android);
        }

        /// <summary>
        /// Swith for runtime platform. Default is execute Android method.
        /// </summary>
        /// <param name="iOS"></param>
        /// <param name="android"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        [Obsolete("Use AppPlatform.Switch(...)")]
        public static T PlatformSwitch<T>(Func<T> iOS, Func<T> android)
        {
            return AppPlatform.Switch<T>(iOS, android);
        }

        /// <summary>
        /// Create request to service. Default authentication based on current auth state.
        /// </summary>
        /// <param name="relativeUrl"></param>
        /// <param name="authenticator"></param>
        /// <param name="traceOutput"></param>
        /// <typeparam name="TResponse"></typeparam>
        /// <returns></returns>
        public IHttpRestRequest<TResponse> HttpRequest<TResponse>(string relativeUrl, Http.Authenticator.IAuthenticator authenticator = null, bool? traceOutput = null)
        {

            // A blank or whitespace URL raises a configuration alert through DialogService.
            if (String.IsNullOrWhiteSpace(relativeUrl))
            {
                DialogService.Instance.Alert("Config", "Not valid service url!");
            }

            // AddressHelper resolves the relative URL into a full service URL. Every request also
            // carries the device UUID and app version headers, so Initialize must already have
            // run.
            var request = new HttpRestRequest<TResponse>(AddressHelper.BuildServiceUrl(relativeUrl), traceOutput);
            request.AddRequestHeader("X-DeviceUUID", AppDeviceInfo.DeviceUUId);
            request.AddRequestHeader("X-VersionNumber", VersionManager.AppVersionNumber.ToString());

            // An explicit authenticator takes precedence over the one from the current auth state.
            request.Authenticator = authenticator ?? AuthService.Authenticator;

            return request;
        }

        private void SetupAzureMobileAsync()
        {
            // Skipped entirely when App Center is not active in the configuration.
            if (!Config.ConfigData.AzureMobile.Active)
                return;

            try
            {
                logger.Info(() => "Setup and start MicrosoftAppCenter");
                var config = Config.ConfigData.AzureMobile;
                var key = config.Key;
                var crashes = config.Crashes;
                var analytics = config.Analytics;

                // The helper is resolved through DependencyService. When no platform
                // implementation is registered, the null-conditional call does nothing. Any
                // exception is logged and does not stop Initialize.
                DependencyService.Get<IMicrosoftAppCenterHelper>()?.StartAsync(key, crashes, analytics);
            }
            catch (Exception e)
            {
                logger.Error(() => "Error in MicrosoftAppCenter.StartAsync: " + e.Message, e, true);
            }
        }
    }
}
