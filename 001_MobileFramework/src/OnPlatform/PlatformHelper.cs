/*
 * Exposes Xamarin.Essentials AppInfo values statically, plus a platform-specific helper from
 * DependencyService.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileFramework.OnPlatform
{
    public static class PlatformHelper
    {
        public static string AppName => AppInfo.Name;

        public static string AppPackageName => AppInfo.PackageName;

        public static Version AppVersion => AppInfo.Version;

        public static string AppVersionString => AppInfo.VersionString;

        public static int AppVersionNumber
        {
            get
            {
                try
                {
                    string buildString = AppInfo.BuildString;
                    return Convert.ToInt32(buildString);
                }
                catch (Exception) { }

                // Fallback when the build string isn't an integer: "42" gives 42, while "1.2.3" or
                // a value past int range throws and yields 999999.
                return 999999;
            }
        }

        public static string AppBuildString => AppInfo.BuildString;

        public static IPlatformHelper Instance { get; } = DependencyService.Get<IPlatformHelper>();
    }
}
