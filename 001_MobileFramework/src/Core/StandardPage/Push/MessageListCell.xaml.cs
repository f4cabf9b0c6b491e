/*
 * A list cell whose view is defined in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.Push
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageListCell : ViewCell
    {
        public MessageListCell()
        {	
            // Builds the cell's view from its XAML.
            InitializeComponent();
        }
    }
}
