/*
 * Builds a XAML-defined settings view and binds it to a view model that receives this view.
 */
using MobileFramework.Configuration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.Settings{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemeSetupView : ContentView{

        private readonly ThemeSetupViewModel vm;

        public ThemeSetupView(){
            InitializeComponent();
            // Runs after InitializeComponent, so XAML elements exist when the view model gets this
            // view.
            this.BindingContext = vm = new ThemeSetupViewModel(this);
        }
    }
}
