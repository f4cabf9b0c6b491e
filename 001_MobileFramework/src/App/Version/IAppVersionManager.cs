using MobileFramework.App.Version.DTO;
using System;

namespace MobileFramework.App.Version
{
    /// <summary>
    /// The app's version and the check for a newer one (AppVersionManager).
    /// </summary>
    public interface IAppVersionManager
    {
        string AppVersion { get; }
        int AppVersionNumber { get; }
        string AppVersionInfo { get; }
        void GetBestVersionAsync(TimeSpan delay, Action<AppVersionDTO.AppVersionOutputDTO> continueWith = null);
        void OpenStore(string uri);
        void InvasiveMessage(AppVersionDTO.AppVersionOutputDTO result);
        void AlertMessage(AppVersionDTO.AppVersionOutputDTO result);
    }
}
