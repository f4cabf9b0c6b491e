/*
 * Shows a name and a message in two labels, each falling back to its own fixed text when null; the
 * parameterless constructor takes both defaults.
 */
using MobileFramework.Configuration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorSetupView : ContentView
    {
        public ErrorSetupView() : this(null, null)
        {
        }

        public ErrorSetupView(string name, string message)
        {
            InitializeComponent();

            this.name.Text = name ?? "SetupContentView";
            this.message.Text = message ?? "Dummy setup view :P";
        }
    }
}
