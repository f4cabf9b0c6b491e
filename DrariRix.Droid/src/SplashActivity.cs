using Android.App;
using MobileFramework.Droid.Main;

namespace MobileApp.Droid
{
    /// <summary>
    /// The launcher: it opens the main activity and leaves no history.
    /// </summary>
    [Activity(Label = "DrariRix", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : SplashActivityBase
    {
    }
}
