namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Opens the system settings screens (DependencyService, through LaunchService).
    /// </summary>
    public interface ILaunchHelper
    {
        void ApplicationSettings();
        void LocationSettings();
        void WiFiSettings();
    }
}
