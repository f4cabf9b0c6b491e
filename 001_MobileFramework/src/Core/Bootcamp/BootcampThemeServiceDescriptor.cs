/*
 * Describes the bootcamp theme module for a registry: its name, an icon glyph from the
 * MaterialDesignIcons font, and a factory that builds a new service on every call.
 */
using MobileFramework.Configuration;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Picture;

namespace MobileFramework.Core.Bootcamp
{
    public class BootcampThemeServiceDescriptor : ServiceDescriptorBase
    {
        public BootcampThemeServiceDescriptor()
        {
            Service = () => { return new BootcampThemeService(); };

            Name = BootcampThemeService.NAME;

            Picture = () => { return new PictureFont(FontFamily.MaterialDesignIcons, "\udb82\udc31"); };
        }
    }
}
