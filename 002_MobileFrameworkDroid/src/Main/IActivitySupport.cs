using Android.App;
using Android.Content;
using Android.Content.Res;

namespace MobileFramework.Droid.Main
{
    /// <summary>
    /// Knows the app's main activity type and is told of the created one; builds the intent that starts it
    /// and locks an activity's rotation.
    /// </summary>
    public interface IActivitySupport
    {
        void RegisterMainActivity(Activity activity);

        System.Type MainActivityType { get; }

        Intent MainActivityIntent(Context context);

        void DoLockRotation(Activity activity, Orientation orientation);
    }
}
