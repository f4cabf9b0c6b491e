/*
 * Content page that shows theme data, with its view model as binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MobileFramework.Core.ViewModel;

namespace MobileFramework.Core.Bootcamp
{
    public partial class ThemeDisplayDataPage : ContentPageEngine
    {
        public readonly ThemeDisplayDataViewModel vm;

        public ThemeDisplayDataPage()
        {
            IconImageSource = new FontImageSource() { FontFamily = Configuration.FontFamily.MaterialDesignIcons, Glyph = "\udb82\ude07" };

            // The XAML controls are built first, so the bindings attach once the context is
            // assigned below.
            InitializeComponent();

            // The vm field gives code-behind direct typed access to the same view model.
            BindingContext = vm = new ThemeDisplayDataViewModel(this);
        }
    }
}
