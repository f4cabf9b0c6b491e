/*
 * Code-behind for a content page whose layout is declared in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage
{
	[XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class NoShowPage : ContentPage
	{
		public NoShowPage()
		{
			InitializeComponent();
		}
    }
}
