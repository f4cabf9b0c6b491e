using Android.App;
using MobileFramework.Droid.Main;

namespace MobileApp.Droid
{
    /// <summary>
    /// The activity that hosts the test app (the rest of the head is DrariRix's, linked).
    /// </summary>
    [Activity(Label = "TestApp")]
    public class MainActivity : MainActivityBase<MobileApp.Tests.TestApp>
    {
        protected override void OverrideStaticDesigner()
        {
        }
    }
}
