using System.Resources;

namespace MobileFramework.Localization
{
    /// <summary>
    /// Where the strings of an assembly are found; LocalizationCoordinate is the implementation.
    /// </summary>
    public interface ILocalizationCoordinate
    {
        string ResourceId { get; }
        ResourceManager ResourceManager { get; }
        string UniqueId { get; }
    }
}
