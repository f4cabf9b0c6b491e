/*
 * Code-behind for a content page; its constructor builds the controls declared in its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotImplemented : ContentPage
	{
		public NotImplemented()
		{
			// Without this call, none of the XAML-declared content appears.
			InitializeComponent();
		}
	}
}
