using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.Settings{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocalizationSetupView : ContentView{

        private readonly LocalizationSetupViewModel vm;

        /// <summary>
        /// Language panel of the settings page; parameterless because the page creates its panels
        /// through Activator.
        /// </summary>
        public LocalizationSetupView(){
            InitializeComponent();
            this.BindingContext = vm = new LocalizationSetupViewModel(this);
        }
    }
}
