using System.Collections.Generic;
using System.Reflection;

namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Platform details and process control (DependencyService, through PlatformHelper.Instance).
    /// </summary>
    public interface IPlatformHelper
    {
        string GetAdvertisingIdentifier { get; }
        bool IsAdvertisingTrackingEnabled { get; }
        /// <summary>
        /// The platform's own device id (on Android the ANDROID_ID); null when not known.
        /// </summary>
        string GetDeviceIdCustom { get; }
        string AppVersion { get; }
        int AppVersionNumber { get; }
        string GetPackageName { get; }
        int AndroidVersionCode { get; }
        string GetHarwareMachine { get; }

        void KillApplication();
        void CloseApplication();

        Assembly GetCurrentAssembly { get; }
        List<Assembly> GetAppAssemblies { get; }
        List<AssemblyInfo> GetAppAssembliesInfo { get; }
    }
}
