using Android.Util;
using MobileFramework.OnPlatform;

namespace MobileFramework.Droid.OnPlatform
{
    /// <summary>
    /// The screen from the application's display metrics: pixels divided by density give the drawable grid.
    /// </summary>
    public class Display : IDisplay
    {
        private DisplayMetrics Metrics => global::Android.App.Application.Context.Resources.DisplayMetrics;

        public int DrawableGridWidth => (int)(Metrics.WidthPixels / Metrics.Density);

        public int DrawableGridHeight => (int)(Metrics.HeightPixels / Metrics.Density);

        public double Xdpi => Metrics.Xdpi;

        public double Ydpi => Metrics.Ydpi;
    }
}
