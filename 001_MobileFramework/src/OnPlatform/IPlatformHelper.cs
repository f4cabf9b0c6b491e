using System.Collections.Generic;

namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Platform details and process control (DependencyService, through PlatformHelper.Instance).
    /// </summary>
    public interface IPlatformHelper
    {
        /// <summary>
        /// The platform's own device id (on Android the ANDROID_ID); null when not known.
        /// </summary>
        string GetDeviceIdCustom { get; }

        void KillApplication();
        void CloseApplication();

        List<AssemblyInfo> GetAppAssembliesInfo { get; }
    }
}
