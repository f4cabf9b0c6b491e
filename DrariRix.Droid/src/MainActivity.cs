using Android.App;
using MobileFramework.Droid.Main;

namespace MobileApp.Droid
{
    /// <summary>
    /// The activity that hosts DrariRix.
    /// </summary>
    [Activity(Label = "DrariRix")]
    public class MainActivity : MainActivityBase<DrariRix>
    {
        /// <summary>
        /// DrariRix has no platform styling of its own beyond the theme.
        /// </summary>
        protected override void OverrideStaticDesigner()
        {
        }
    }
}
