/*
 * Xamarin.Forms list cell whose layout is compiled from its paired XAML at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Module.Core.Gate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccessListCell : ViewCell
    {
        public AccessListCell()
        {
            // Builds the XAML-defined child views, so they exist before the cell receives a
            // binding context.
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
    }
}
