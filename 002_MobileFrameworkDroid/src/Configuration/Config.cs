using Android.App;
using Xamarin.Forms.Internals;

namespace MobileFramework.Droid.Configuration
{
    /// <summary>
    /// Global configurations about app.
    /// </summary>
    [Preserve(AllMembers = true)]
    public static class Config
    {
        /// <summary>
        /// Global Platform configuration
        /// </summary>
        public static class Platform
        {
            /// <summary>
            /// Gets the current activity.
            /// </summary>
            /// <value>
            /// The current activity.
            /// </value>
            public static Activity CurrentActivity { get; }
        }
    }
}
