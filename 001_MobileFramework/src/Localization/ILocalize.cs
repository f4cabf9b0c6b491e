using System.Globalization;

namespace MobileFramework.Localization
{
    /// <summary>
    /// Platform culture service, implemented by each platform head and got through
    /// DependencyService (see Config.Support.Localizer).
    /// </summary>
    public interface ILocalize
    {
        /// <summary> The device culture. </summary>
        CultureInfo GetCurrentCultureInfo();

        /// <summary> Sets the culture used by the platform and .NET lookups. </summary>
        void SetLocale(CultureInfo ci);
    }
}
