/*
 * Supplies a read-only FlyoutLayoutOptions instance through the Configurator property.
 */
namespace MobileFramework.Core.StandardPage.FlyoutLayout;

public interface IFlyoutLayoutConfigurator
{
    FlyoutLayoutOptions Configurator { get; }
}
