/*
 * Builds a flyout menu: LinkWithDescriptor, Spacer and Line each return an IFlyoutMenuItem, First
 * returns one item, and FullItemList and ItemList expose item lists; CheckAuth is read-only while
 * Title is settable.
 */
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Picture;
using System.Collections.Generic;

namespace MobileFramework.Core.StandardPage.FlyoutLayout;

public interface IFlyoutMenu
{
    List<IFlyoutMenuItem> FullItemList { get; }
    bool CheckAuth { get; }

    IFlyoutMenuItem First();
    string Title { get; set; }
    /// <summary>
    /// The picture-descriptor overload makes picture optional with a null default; the
    /// plain-descriptor overload requires it.
    /// </summary>
    IFlyoutMenuItem LinkWithDescriptor(IPictureServiceDescriptor serviceDescriptor, string title, IPicture picture = null, bool checkAuth = false);
    IFlyoutMenuItem LinkWithDescriptor(IServiceDescriptor serviceDescriptor, string title, IPicture picture, bool checkAuth = false);
    IFlyoutMenuItem Spacer(int height);
    /// <summary>
    /// Line defaults to a height of 10, while Spacer has no default height.
    /// </summary>
    IFlyoutMenuItem Line(int height = 10);
    List<IFlyoutMenuItem> ItemList { get; }
}
