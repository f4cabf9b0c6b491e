/*
 * Keeps one process-wide object that stores the main activity's type and the last registered main
 * activity, and applies rotation locks to activities. Init must run first, because Instance stays
 * null until then. MainActivityIntent builds intents that open the stored type, so Init must be
 * given the type before any intent is built.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Java.Lang;

namespace MobileFramework.Droid.Main
{
    public class ActivitySupport : IActivitySupport
    {
        private static IActivitySupport _instance;

        public static IActivitySupport Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Each call replaces the previous instance, so a second Init also drops any main activity
        /// registered on the earlier one.
        /// </summary>
        public static void Init(System.Type typeOfMainActivity)
        {
            _instance = new ActivitySupport()
            {
                MainActivityType = typeOfMainActivity
            };
        }

        public Activity MainActivity { get; private set; }

        public void RegisterMainActivity(Activity activity)
        {
            MainActivity = activity;
        }

        public System.Type MainActivityType { get; private set; }

        public Intent MainActivityIntent(Context context)
        {
            return new Intent(context, MainActivityType);
        }

        public void DoLockRotation(Activity activity, Orientation orientation)
        {
            // Only Portrait and Landscape change the request, and both still follow the sensor
            // within that axis; any other value leaves the activity's orientation as it was.
            switch (orientation)
            {
                case Orientation.Portrait:
                    activity.RequestedOrientation = ScreenOrientation.SensorPortrait;
                    break;

                case Orientation.Landscape:
                    activity.RequestedOrientation = ScreenOrientation.SensorLandscape;
                    break;
            }
        }
    }
}
