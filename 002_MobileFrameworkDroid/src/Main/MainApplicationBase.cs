using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using MobileFramework.Configuration;
using MobileFramework.Droid.Log;
using MobileFramework.Droid.OnPlatform;
using Plugin.CurrentActivity;
using System;

namespace MobileFramework.Droid.Main
{
    /// <summary>
    /// Classe di partenza da cui derivare la classe principale che accoglie l'applicazione 
    /// </summary>
    /// <param name="typeOfMainActivity">Tipo della app di start</param>
    /// <param name="handle">Gestore delle chiamate principali del device</param>
    /// <param name="transer">Trasferiento delle chiamata dal device</param>
    /// <param name="scenario">Contesto di esecuzione dell'applicazione (se diverso da PRODUZIONE può uasre gli URL di altri ambienti)</param>
    public class MainApplicationBase : Application, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Costruttore dell'applicazione principale
        /// </summary>
        /// <param name="typeOfMainActivity">Tipo della app di start</param>
        /// <param name="handle">Gestore delle chiamate principali del device</param>
        /// <param name="transer">Trasferiento delle chiamata dal device</param>
        /// <param name="scenario">Contesto di esecuzione dell'applicazione (se diverso da PRODUZIONE può uasre gli URL di altri ambienti)</param>
        public MainApplicationBase(Type typeOfMainActivity, IntPtr handle, JniHandleOwnership transer, Scenario scenario = Scenario.Google) 
            : base(handle, transer)
        {
            // Runs in the JNI constructor, before OnCreate; only the Android logger is used, since
            // the shared Logger may not be set up yet.
            AndroidLogger.Instance.Info("Main application START");

            // inizializza alcuni comportamenti di default dell'app in generale
            Config.Platform.Initialize(typeOfMainActivity.Assembly, typeOfMainActivity.Namespace, scenario);

            // preimposta il Type della Main Activity (dell'app ANDROID) per poi essere utilizzato nella gestione del grafo dell'app
            // per prendere le risorse app: a runtime non passa per le pagine Xamarin Forms.
            // Nel caso di app composta da una sola pagina grafica, per esempio Droid allora la pagina e Droid ploattform page sono essenzialmente la stessa cosa
            ActivitySupport.Init(typeOfMainActivity);

            // inizializza la parte di dipendenza da plugin UserDialog
            MobileFramework.Droid.Configuration.DialogService.Platform.Initialize(this);
        }

        /// <summary>
        /// Overload della funzione OnCreate(), inizzalizza il sistema di gestione dei plugin
        /// e il comportamento relativo a Xamarin Forms
        /// </summary>
        public override void OnCreate()
        {
            AndroidLogger.Instance.Info("Main application ON CREATE");
            base.OnCreate();
            RegisterActivityLifecycleCallbacks(this);

            // The Android ID is read once at application creation and cached for all later reads.
            PlatformHelper.AndroidId = Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId);

        }

        /// <summary>
        /// OnTerminate is only called on emulators, so unregistration here is not guaranteed on
        /// devices.
        /// </summary>
        public override void OnTerminate()
        {
            AndroidLogger.Instance.Info("Main application ON TERMINATE");
            base.OnTerminate();
            UnregisterActivityLifecycleCallbacks(this);
        }

        /// <summary>
        /// The current activity is updated on create, start and resume, so plugins always reference
        /// the latest visible activity.
        /// </summary>
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity)
        {
        }

    }
}
