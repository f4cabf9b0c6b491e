/*
 * Exposes a settable flag and an icon string for overriding the back button.
 */
namespace MobileFramework.Core;

public interface IEnableBackButtonOverride
{
    bool EnableBackButtonOverride { get; set; }
    string BackIcon { get; set; }
}
