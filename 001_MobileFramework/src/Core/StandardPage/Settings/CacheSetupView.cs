/*
 * Builds the cache settings view by creating its view model as binding context and giving the
 * reset button a compact, resized version of the theme's neutral button design.
 */
using MobileFramework.Configuration;
using MobileFramework.Configuration.Design;
using MobileFramework.Core.Renderer;
using MobileFramework.Localization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace MobileFramework.Core.StandardPage.Settings{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CacheSetupView : ContentView{
        private readonly CacheSetupViewModel vm;
        public CacheSetupView(){
            InitializeComponent();
            // The view model gets a reference to this view and is built after InitializeComponent,
            // so the named controls already exist.
            BindingContext = vm = new CacheSetupViewModel(this);
            ThemeDataButton designerButton = (ThemeDataButton)Designer.CurrentTheme.ButtonNeutral.Clone();
            designerButton.WidthRequest = 70d;
            designerButton.HeightRequest = 28d;
            designerButton.BorderRadius = 3;
            designerButton.TextFontSize = "Micro";
            buttonCacheReset.Designer = designerButton;
        }
    }
}
