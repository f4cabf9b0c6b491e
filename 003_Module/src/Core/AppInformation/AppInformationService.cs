using MobileFramework.Configuration;
using MobileFramework.Engine.Module;
using Xamarin.Forms;

namespace Module.Core.AppInformation
{
    /// <summary>
    /// App information module of the app: the app logo and the vendor logos come from the app's
    /// embedded images (Resources/Images), the icons use the theme's default action colour.
    /// </summary>
    public class AppInformationService : AppInformationModuleBase
    {
        public AppInformationService() : base()
        {
        }

        public override ImageSource LogoAppImageSource => Designer.Support.GetImageFromAppResource("Loader.logo.png");

        public override ImageSource[] LogoVendorImageSource => new ImageSource[] { Designer.Support.GetImageFromAppResource("vendor-logo.png") };

        /// <summary>
        /// Taps on the logo that switch the debug mode (easter egg).
        /// </summary>
        public override int EasterEggTapCount => 7;

        public override Color ActionIconColor => Designer.ActionIconDefaultColor;
    }
}
