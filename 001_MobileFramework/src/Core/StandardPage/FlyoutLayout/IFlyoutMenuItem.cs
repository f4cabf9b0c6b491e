/*
 * Describes one flyout entry: read-only title, picture, service, flags and GotoCommand, plus
 * nullable styling values that stay settable after creation.
 */
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Picture;
using Xamarin.Forms;

namespace MobileFramework.Core.StandardPage.FlyoutLayout;

public interface IFlyoutMenuItem
{
    string Title { get; }
    IPicture Picture { get; }
    IServiceDescriptor Service { get; }
    bool CheckAuth { get; }
    bool Line { get; }
    bool Spacer { get; }
    /// <summary>
    /// Each styling property is nullable, so null is a separate state from zero or a default Color.
    /// </summary>
    int? MinHeight { get; set; }
    int? HeightRequest { get; set; }
    Color? BackgorundColor { get; set; }
    double? IconSize { get; set; }
    Color? IconColor { get; set; }
    double? TextFontSize { get; set; }
    Color? TextColor { get; set; }
    Command GotoCommand { get; }
}
