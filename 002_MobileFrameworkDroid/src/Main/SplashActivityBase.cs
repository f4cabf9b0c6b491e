using System;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using AndroidX.AppCompat.App;
using Plugin.CurrentActivity;

namespace MobileFramework.Droid.Main
{
    /// <summary>
    /// Activity di splash che apre l'activity principale
    /// </summary>
    public abstract class SplashActivityBase : AppCompatActivity
    {
        /// <summary>
        /// Blocca orientamento e relativa callback di rotazione (riconfigurazione) nelle pagine/fragment/componenti grafici
        /// </summary>
        public readonly bool LockRotation = false;
        /// <summary>
        /// Orientamento con il quale viene bloccata/bloccabile l'activity
        /// </summary>
        public readonly Android.Content.Res.Orientation LockedOrientation;

        /// <summary>
        /// The activity type to start after the splash; it comes from ActivitySupport, so
        /// ActivitySupport.Init must have run first.
        /// </summary>
        readonly Type Activity = null;
        /// <summary>
        /// 
        /// </summary>
        public SplashActivityBase() : this(activity: ActivitySupport.Instance.MainActivityType) { }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="lockedOrientation"></param>
        public SplashActivityBase(Android.Content.Res.Orientation lockedOrientation) : this(mainActivity: ActivitySupport.Instance.MainActivityType, lockedOrientation) { }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="activity">Type dell'activity da aprire dopo lo splash</param>
        SplashActivityBase(Type activity) => Activity = activity;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="mainActivity">Type dell'activity da aprire dopo lo splash</param>
        /// <param name="lockedOrientation"></param>
        SplashActivityBase(Type mainActivity, Android.Content.Res.Orientation lockedOrientation) : this(mainActivity)
        {
            // Assigned in the constructor because the fields are readonly; the parameterless
            // constructor leaves the lock off.
            LockRotation = true;
            LockedOrientation = lockedOrientation;
        }
        /// <summary>
        /// 
        /// </summary>
        protected override void OnResume()
        {
            // The splash starts the next activity in OnResume and then finishes, so it is never
            // returned to.
            base.OnResume();

            // estrae l'URL scheme (se questa activity è stata aperta dopo un OPEN URL da fuori) e in caso sia presente lo passa all'app prima di caricarla
            Android.Net.Uri data = this.Intent?.Data;

            // referrer solo da 6.0 in poi, viene NULL se l'app non si è aperta a seguito di una chiamata da fuori con URL o
            // se l'app che ha chiamato non ne ha passato il successivo identificativo
            Android.Net.Uri referrer = null;
            // Referrer is only read from Android 6.0 on; older versions always pass null.
            if (OperatingSystemChecker.CheckSystemVersion(Design.Xamarin.BuildVersion.M6)) referrer = this.Referrer;


            var intent = new Intent(this, Activity);
            // valori null NON accettati
            intent.PutExtra("urlscheme", (data != null) ? data.ToString() : null);
            intent.PutExtra("referrer", (referrer != null) ? referrer.ToString() : null);
            intent.PutExtra("caller", (referrer != null) ? referrer.Host.ToString() : null);

            StartActivity(intent);
            Finish();
        }
        /// <summary>
        /// Se viene gestita la rotazione dell'activity, viene sempre ricevuta l'evento di gestire la nuova configurazione
        /// </summary>
        /// <param name="newConfig"></param>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            if (LockRotation)
            {
                ActivitySupport.Instance.DoLockRotation(this, LockedOrientation);
            }
        }
    }
}
