/*
 * Code-behind for a XAML-compiled content view whose constructor only loads its markup through
 * InitializeComponent.
 */
using MobileFramework.Configuration;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MandatoryField : ContentView
    {
        public MandatoryField()
        {
            InitializeComponent();
        }
    }
}
