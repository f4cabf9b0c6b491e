/*
 * Tabbed root page of the bootcamp theme module. Its tabs come from compiled XAML, and its Android
 * toolbar is placed at the bottom.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

using MobileFramework.Engine.Utility;
using MobileFramework.Engine.Service;
using MobileFramework.Resources;

namespace MobileFramework.Core.Bootcamp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemeTabbedPage : TabbedPageEngine
    {
        public ThemeTabbedPage(BootcampThemeService service) : base(service)
        {
            InitializeComponent();

            // This is an Android-specific configuration, so it affects only Android, and other
            // platforms keep their usual tab placement.
            this.On<Android>().SetToolbarPlacement(ToolbarPlacement.Bottom);
        }

        protected override void OnAppearingFirstTime()
        {
            // Only the base behaviour runs on first appearance.
            base.OnAppearingFirstTime();
                        
        }
    }
}
