/*
 * Registers the bootcamp theme module under NAME with ThemeTabbedPage as its root page. Its
 * starter is given the Localization resource type, and its initialize step and both root-page
 * hooks do nothing.
 */
using MobileFramework.Configuration;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Picture;
using Plugin.SimpleAudioPlayer;

using Xamarin.Forms;

using MobileFramework.Resources;

using MobileFramework.Engine.Utility;

namespace MobileFramework.Core.Bootcamp
{
    public class BootcampThemeService : AppModuleBase
    {
        /// <summary>
        /// The descriptor uses the same value, so the service and its descriptor share one name.
        /// </summary>
        public static readonly string NAME = "bootcamp-theme";

        public BootcampThemeService() : base(typeof(ThemeTabbedPage), NAME)
        {
            SetupModuleStarter = new AppModuleStarter(typeof(Resources.Localization))
            {
                Initialize = (list) =>
                {
                }
            };

            this.OnBeforeOpenRootPage = (options) =>
            {
            };

            this.OnAfterRootPageOpened = (options, page) =>
            {
            };
        }


    }
}
