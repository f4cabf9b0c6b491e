namespace MobileFramework.OnPlatform
{
    public interface IOperatingSystemChecker
    {
        /// <summary>
        /// True when the system is at or above the given version (on Android major is the API
        /// level).
        /// </summary>
        bool CheckSystemVersion(int major, int? minor = 0);
    }
}
