/*
 * Builds the flyout menu page from compiled XAML without safe-area insets, then binds it to a view
 * model built from the layout options and this page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.FlyoutLayout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlyoutMenuPage : ContentPageEngine
    {
        public FlyoutMenuPage(FlyoutLayoutOptions options)
        {
            SetUseSafeAreaInsets(false);
			InitializeComponent();

			this.BindingContext = new FlyoutMenuViewModel(options, this);
        }
    }
}
