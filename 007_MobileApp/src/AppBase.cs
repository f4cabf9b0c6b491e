/*
 * Base Xamarin.Forms application that sets up configuration, fonts and the design theme in its
 * constructor, then hands the main thread an AppLoaderPage whose callback sets localization, runs
 * the subclass's Initialize and starts the module engine through AppStart. The subclass's mapping,
 * menu, login, logout and service-factory hooks are passed to AppStart as delegates. The lifecycle
 * overrides set AppEngine.IsBackground, re-read the system theme and record analytics activity
 * when an engine exists.
 */
using MobileApp.Resources;
using MobileFramework.Engine;
using MobileFramework.App.Loader;
using MobileFramework.Log;
using MobileFramework.Configuration;
using MobileFramework.Engine.Authentication;
using static MobileFramework.Engine.Authentication.DTO.LoginDTO;
using MobileFramework.Engine.Analytics;
using MobileFramework.Engine.PushMessage;
using MobileFramework.Engine.Module;
using MobileFramework.Core.StandardPage.FlyoutLayout;
using MobileFramework.DataController;
using Xamarin.Forms;

namespace MobileApp
{

	public abstract class AppBase : Application , IAppStartable
	{
		protected readonly ILogger logger;
		/// <summary>
		/// Runtime type of the concrete subclass, so Config.Initialize gets the subclass's assembly
		/// and namespace rather than those of AppBase.
		/// </summary>
		protected readonly System.Type TypeofMainApplication;

		public readonly string UrlScheme;
        public readonly string Caller;
                                       
		protected abstract AppLoaderOptions AppLoaderOptions { get; }
		protected abstract void Initialize();


		public AppBase(string urlscheme , string caller)
		{
			logger = Logger.Instance;
			TypeofMainApplication = this.GetType();
			logger.Info(()=>$"Start instance of {TypeofMainApplication.Name}");
			UrlScheme = urlscheme;
            Caller = caller;

            // Runs before Config.IsDebug is read on the next line, and Config.Initialize runs
            // before any Designer setup.
            Config.DebugRecognition();
			logger.Info(() => $"Application in {(Config.IsDebug ? "DEBUG" : "RELEASE")} mode!");
			Config.Initialize(TypeofMainApplication.Assembly, TypeofMainApplication.Namespace);
			FontFamily.Initialize();
			Designer.Initialize("Config");
			Designer.DesignData.LoadUserTheme();
			Designer.OnPlatform.InizializeComplete();
			logger.Debug(() => $"DesignData inizialization with success!");

			// Localization, Initialize and the engine start are deferred into the loader page
			// callback. AppLoaderOptions, a subclass property, is read when that page is built.
			AppEngine.BeginInvokeOnMainThread(()=>{
				Application.Current.MainPage = new AppLoaderPage(AppLoaderOptions,() => {
					
					//INITIALIZING APP RESOURCES
					Config.AddGlobalLocalizationCoordinate(typeof(AppResources));
					// The AppResources coordinate is registered on the line above before the
					// culture is set up and assigned.
					AppResources.Culture = Config.Support.SetupLocalization();
					logger.Debug(() => "Local app initialize");

					// Runs after localization and before AppStart, so subclass setup can use
					// AppResources and anything it prepares is in place when the engine starts.
					Initialize();

					//Start app module engine
					new AppStart(this,urlscheme,caller)
                    {
						// Method groups bound to this instance, so AppStart calls whichever
						// overrides the subclass provides.
						ApplicationMappingAction = ApplicationMapping,
						ApplicationOnUrlSchemeAction = OnUrlSchemeAction,

						DefineStaticMenuAction = DefineStaticMenu,
						OnBeforeLoginEvent = OnBeforeLogin,
						OnAfterLoginEvent = OnAfterLogin,
						OnBeforeValidateTokenEvent = OnBeforeValidateToken,
						OnAfterValidateTokenEvent = OnAfterValidateToken,
						OnBeforeLogoutEvent = OnBeforeLogout,
						OnAfterLogoutEvent = OnAfterLogout,

                        CustomUserInfoDataController = UserInfoDataController,

						CustomAuthServiceInitializeFunction = CustomAuthService,
						CustomAnalyticsManagerInitializeFunction = CustomAnalyticsManager,
						CustomPushManagerInitializeFunction = CustomPushManager
												
					}.Go();
				});
			});

			// Called from the base constructor, so an override runs before the derived constructor
			// body has run.
			OnAppStarted();
		}

        public abstract IUserInfoDataController UserInfoDataController { get; }
		//General application mapping procedure
        protected abstract void ApplicationMapping(ModuleMapping moduleMapping, SettingsComposition settingsComposition, IFlyoutMenu flyoutMenu);

        public abstract void OnUrlSchemeAction(string urlscheme, string caller);
		public abstract void AppDelegateOpenUrl(string urlscheme);
		protected virtual void OnAppStarted(){}
		/// <summary>
		/// By default the static menu is empty and the three factory hooks below return null.
		/// </summary>
		protected virtual MobileMenuRoot DefineStaticMenu(ILoginOutputDTO loginData) { return new MobileMenuRoot(); }
        protected virtual IAuthService CustomAuthService(AppEngine appEngine, System.Func<ILoginOutputDTO,MobileMenuRoot> getStaticMenu) { return null; }
        protected virtual IAnalyticsManager CustomAnalyticsManager(AppEngine appEngine){ return null;}
		protected virtual IPushMessageManager CustomPushManager(AppEngine appEngine){ return null;}
		protected virtual void OnBeforeLogin(string username,CancelToken cancelToken){}
		protected virtual void OnAfterLogin(ILoginInfo loginInfo){}
		protected virtual void OnBeforeValidateToken(string accessToken,CancelToken cancelToken){}
		protected virtual void OnAfterValidateToken(ILoginInfo loginInfo){}
		protected virtual void OnBeforeLogout(ILoginInfo loginInfo, CancelToken cancelToken) { }
		protected virtual void OnAfterLogout(){}


		/// <summary>
		/// OnStart and OnResume both clear the background flag and re-read the system theme.
		/// </summary>
		protected override void OnStart()
		{
			AppEngine.IsBackground = false;
			logger.Debug(()=>"App OnStart event");
			Designer.DesignData.ReadSystemTheme(true);
		}


		protected override void OnSleep()
		{
			AppEngine.IsBackground = true;
			logger.Debug(()=>"App OnSleep event");
			var engine = AppEngine.Instance;

			// Skips analytics when no engine instance or analytics manager exists yet.
			if(engine!=null && engine.AnalyticsManager!=null)
			{
				engine.AnalyticsManager.RegisterActivity(AnalyticsTraceTypes.AppInactive);
				// The AppInactive activity is registered first. The buffered data is sent only
				// when FlushOnSleep is enabled, and OnSleep does not wait for the returned task.
				if(Config.ConfigData.Analytics.FlushOnSleep)
				{
					logger.Info(()=>$"Analytics data: sendBufferDataAsync in application sleep");
					engine.AnalyticsManager.SendBufferDataAsync();
				}
			}
		}

		protected override void OnResume()
		{
			AppEngine.IsBackground = false;
			logger.Debug(()=>"App OnResume event");
			// The null-conditional chain makes this a no-op when there is no engine or analytics
			// manager.
			AppEngine.Instance?.AnalyticsManager?.RegisterActivity(AnalyticsTraceTypes.AppActive);
			Designer.DesignData.ReadSystemTheme(true);
		}
	}
}
