using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using MobileFramework.Configuration;
using MobileFramework.Design.Xamarin;
using MobileFramework.Droid.Push;
using MobileFramework.Engine;
using MobileFramework.Log;
using MobileFramework.Engine.PushMessage;
using Plugin.CurrentActivity;
using System;
using Xamarin.Forms.Platform.Android;

namespace MobileFramework.Droid.Main
{
    /// <summary>
    /// Classe di partenza da cui derivare la classe principale che accoglie l'applicazione 
    /// </summary>
    /// <typeparam name="TApp">Class dell'applicazione Xamarin</typeparam>
    public abstract class MainActivityBase<TApp> : FormsAppCompatActivity, IMainActivity, IPushNotifiable where TApp : Xamarin.Forms.Application, IAppStartable
    {
        #region Costruttori

        /// <summary>
        /// Incapsula le inizializzazioni dell'app in un oggetto dipendente da Xamarin (compresi settaggi grafici)
        /// </summary>
        public MainActivityBase()
            : base()
        {
            // Every constructed activity overwrites the static, so only the most recent instance
            // is kept here.
            MainActivityBase<TApp>.Instance = this;
            // Registration happens in the constructor, before OnCreate, so the support layer knows
            // this activity before any lifecycle callback runs.
            ActivitySupport.Instance.RegisterMainActivity(this);
        }

        /// <summary>
        /// Incapsula le inizializzazioni dell'app in un oggetto dipendente da Xamarin (compresi settaggi grafici)
        /// Gestione orientamento del device bloccato
        /// </summary>
        public MainActivityBase(Android.Content.Res.Orientation lockedOrientation)
            : this()
        {
            // Set after the base constructor has registered the activity, so CreateApp and
            // OnConfigurationChanged see the lock.
            LockRotation = true;
            LockedOrientation = lockedOrientation;
        }

        #endregion Costruttori

        #region Metodi astratti su stili vari
        /// <summary>
        /// Serve per applicare sugli elementi visuali degli stili personalizzati a seconda del tema selezionato
        /// </summary>
        protected abstract void OverrideStaticDesigner();
        #endregion

        /// <summary>
        /// Instanza uiica dell'activity
        /// </summary>
        [Obsolete("Non utilizzato, eliminare per evitare confusione!")]
        public static IPushNotifiable Instance { get; private set; }


        /// <summary>
        /// Blocca orientamento e relativa callback di rotazione (riconfigurazione) nelle pagine/fragment/componenti grafici
        /// </summary>
        public bool LockRotation { get; private set; } = false;
        /// <summary>
        /// Orientamento con il quale viene bloccata/bloccabile l'activity
        /// </summary>
        public Android.Content.Res.Orientation LockedOrientation { get; private set; }

        /// <summary>
        /// Eseguit prima di caricare l'applicazione
        /// </summary>
        /// <param name="bundle"></param>
        public virtual void BeforeLoadApplication(Bundle bundle)
        {
            Logger.Instance.Trace(() => "Custom initialize 'BeforeLoadApplication' => empty");
        }
        /// <summary>
        /// Eseguito dopo aver caricato l'applicazione
        /// </summary>
        /// <param name="bundle"></param>
        public virtual void AfterLoadApplication(Bundle bundle)
        {
            Logger.Instance.Trace(() => "Custom actions 'AfterLoadApplication' => empty");
        }

        /// <summary>
        /// Alla creazione dell'app passa eventuali argomenti provenienti da URL scheme
        /// </summary>
        protected Xamarin.Forms.Application GetApplication(string urlscheme, string caller = null)
        {
            // Logging happens only when a link opened the app; creation below runs either way,
            // with null arguments when nothing came in.
            if (!string.IsNullOrWhiteSpace(urlscheme))
            {
                Logger.Instance.Info(() => $"UrlScheme: '{urlscheme}'");
                Logger.Instance.Info(() => $"Caller: '{caller}'");
            }
            // TApp must expose a public constructor taking (string, string); without one,
            // CreateInstance throws and the catch in CreateApp logs it.
            return (Xamarin.Forms.Application)System.Activator.CreateInstance(typeof(TApp), new object[] { urlscheme, caller });
        }


        /// <summary>
        /// Crea l'app Xamarin Forms alla creazione dell'activity
        /// </summary>
        /// <param name="savedInstanceState"></param>
        protected override void OnCreate(Bundle savedInstanceState) => this.CreateApp(savedInstanceState);
        /// <summary>
        /// Crea l'app Xamarin Forms alla creazione dell'activity
        /// protected override void OnCreate(Bundle savedInstanceState)
        /// </summary>
        /// <param name="savedInstanceState"></param>
        public virtual void CreateApp(Bundle savedInstanceState, int toolbarResource = 0, int tabLayoutResource = 0)
        {
            try
            {
                // The orientation is locked before base.OnCreate so the activity is not first laid
                // out in the wrong orientation.
                if (LockRotation)
                {
                    ActivitySupport.Instance.DoLockRotation(this, LockedOrientation);
                }
                base.OnCreate(savedInstanceState);

                // Forms and Essentials must be initialised before LoadApplication; the App
                // constructor can already use them.
                Xamarin.Forms.Forms.Init(this, savedInstanceState);
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                CrossCurrentActivity.Current.Init(this, savedInstanceState);

                // From Android 6.0 the VM policy is replaced with an empty one, so no StrictMode
                // VM checks remain active for the process.
                if (OperatingSystemChecker.CheckSystemVersion(BuildVersion.M6))
                {
                    Android.OS.StrictMode.SetVmPolicy(new Android.OS.StrictMode.VmPolicy.Builder().Build());
                }

                // Runs after every platform Init but before the App is built, so overrides can
                // still prepare state the App constructor reads.
                BeforeLoadApplication(savedInstanceState);

                // ottine l'URL e il caller (se effettuato) per passarli nella LoadApplication
                string urlscheme = this.Intent.GetStringExtra("urlscheme");
                // Both extras are put by SplashActivityBase; when the activity is started another
                // way they are null.
                string caller = this.Intent.GetStringExtra("caller");

                Xamarin.Forms.Application application = GetApplication(urlscheme, caller);

                LoadApplication(application);

                // imposta lo stile grafico nella parte dello Status Bar
                if (Designer.CurrentTheme != null)
                {
                    // chi viene qui forse vuole sottoscrivere il passaggio Splash => Main page termniato ( e sovrascrivere SubscribeSplashScreenTerminated )
                    // altrimenti l'esecuzione è automatica senza ulteriori attività aggiuntive
                    OverrideStaticDesigner();
                }

                // This block dereferences Designer.CurrentTheme without the null check used above,
                // so a null theme throws here and ends in the catch.
                if (OperatingSystemChecker.CheckSystemVersion(BuildVersion.L5))
                {
                    // Set status bar and navigation bar color
                    Android.Graphics.Color colorStatus = Designer.CurrentTheme.App.ConvertedStatusBarColor.ToAndroid();
                    Window.SetStatusBarColor(colorStatus);

                    Android.Graphics.Color colorNavigation = Designer.CurrentTheme.App.ConvertedNavigationBarColor.ToAndroid();
                    Window.SetNavigationBarColor(colorNavigation);
                }

                // Skipped whenever any earlier step throws, because the whole sequence shares one
                // try block.
                AfterLoadApplication(savedInstanceState);

            }
            catch (Exception e)
            {
                // The null-conditional lets the catch still run when Logger is not yet available.
                Logger.Instance?.Action(log =>
                {
                    log.Error(() => "Error in MainActivityBase.OnCreate", e);
                    log.TrackAzureError(() => "Error in MainActivityBase.OnCreate", e);
                });
            }
            // non dà problemi in questo thread dato che gli eventi back arrivano dopo il CreateApp
            AppEngine.AsyncAction(() =>
            {
                // Push setup runs on a background action, so a slow Play Services check does not
                // delay the first screen, and its errors are logged apart from the startup errors.
                try
                {
                    var pushHelper = PushHelper.Instance;
                    if (!pushHelper.IsGooglePlayServicesAvailable(this))
                    {
                        Logger.Instance.Warn(() => $"Google Play Services NOT AVAILABLE, push message disabled!");
                        // Push is disabled in the shared configuration, so the check below and any
                        // later reader of PushEnabled see it off.
                        Config.ConfigData.Message.PushEnabled = false;
                    }
                    if (Config.ConfigData.Message.PushEnabled)
                    {
                        var notificationManager = (Android.App.NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
                        pushHelper.ConfigureFirebirdServices(notificationManager, Xamarin.Essentials.AppInfo.Name);
                        // se le variabili sono null chiama AppInfo.Id e AppInfo.Name tramite gli override di CreateDefaultNotification...
                        pushHelper.CreateDefaultNotificationChannel();
                    }
                }
                catch (Exception e)
                {
                    Logger.Instance?.Action(log =>
                    {
                        log.Error(() => "Error in MainActivityBase.OnCreate (push asysnc)", e);
                        log.TrackAzureError(() => "Error in MainActivityBase.OnCreate (push asysnc)", e);
                    });
                }
            });
        }

        /// <summary>
        /// Se viene gestita la rotazione dell'activity, viene sempre ricevuta l'evento di gestire la nuova configurazione
        /// </summary>
        /// <param name="newConfig"></param>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // Lock reapplied after every configuration change, as the system may have rotated the
            // activity anyway.
            base.OnConfigurationChanged(newConfig);
            if (LockRotation)
            {
                ActivitySupport.Instance.DoLockRotation(this, LockedOrientation);
            }
        }

        /// <summary>
        /// Il messaggio in forma grezza che arriva dal push 
        /// </summary>
        /// <param name="payload"></param>
        public virtual void OnMessageReceived(IMessagePayload payload)
        {
            // per il momento standartd: la push riceve il messaggio sempre tranne che nella versione di sviluppo (SVI), dove lo riceve solo se l'app era in background
            PushHelper.Instance.ReceivedNotificationStandardAlertIfForegroudActive(payload);
        }

        /// <summary>
        /// Segnala che l'app è attiva
        /// </summary>
        protected override void OnResume()
        {
            // The foreground flag is set after base.OnResume, once the activity is active.
            base.OnResume();
            PushHelper.Instance.AppForeground();
        }

        /// <summary>
        /// Segnala che l'app è in Background
        /// </summary>
        protected override void OnPause()
        {
            // The background flag is set before base.OnPause, so a notification arriving meanwhile
            // is already treated as background.
            PushHelper.Instance.AppBackground();
            base.OnPause();
        }

        /// <summary>
        /// Segnala che l'app è in Background
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Also marks background here, because OnSaveInstanceState can run when OnPause has not
            // signalled it.
            PushHelper.Instance.AppBackground();
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Classe non utilizzata al momento, implementata semplicemente per scrupolo e garantire il corretto funzionamento
        /// e permettere l'utilizzo anche ad altri moduli esterni
        /// Xamarin Essentials is using code functionality provided by the
        /// Xamarin.Android.Support.Core.Utils NuGet that is required to be initialized.
        /// </summary>
        /// <param name="requestCode">Request code</param>
        /// <param name="permissions">Permissions</param>
        /// <param name="grantResults">Grant results</param>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Essentials gets the result first so its pending permission requests complete.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }


        /// <summary>
        /// Registro degli eventi del menu della toolbar (potenzialmente tutti gli eventi se permette aggiunta menu dinamica)
        /// </summary>
        /// <param name="item">l'elemento del menu</param>
        /// <returns></returns>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // per il futuro se non BackButtonBehavior.None
            int BACK_BUTTON_HOME = 16908332;

            // Either the home item id or the raw numeric id of the up button becomes a back press,
            // so navigation-bar back and hardware back follow the same path.
            if (item.ItemId == Resource.Id.home || item.ItemId == BACK_BUTTON_HOME)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
