/*
 * Builds the page's XAML-defined view, then gives it an InfoAppViewModel as binding context,
 * created from the page's runtime type.
 */
using MobileFramework.Core.AppInfo;
using MobileFramework.Core.Services;
using MobileFramework.Core.Services.Audio;
using MobileFramework.Core.Services.Popup;
using MobileFramework.Core.Services.Server;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppInformationPage : ContentPageEngine, IAppExitDisabled
    {
        public AppInformationPage()
        {
            InitializeComponent();
            // GetType() returns the runtime type, so a derived page passes its own type rather
            // than AppInformationPage.
            BindingContext = new InfoAppViewModel(GetType());
        }
    }
}
