/*
 * Privacy module base whose root page shows, in a full-size web view, the address the subclass
 * gives in SourcerUrl.
 */
using MobileFramework.Core.StandardPage;
using Xamarin.Forms;

namespace MobileFramework.Engine.Module
{
	public abstract class PrivacyDisclaimerModuleBase : AppModuleBase, IPrivacyDisclaimerService
	{
		public static readonly string NAME = "sys-privacy";

		protected PrivacyDisclaimerModuleBase() : base(typeof(PrivacyDisclaimerWevViewPage), NAME)
		{
		}

		public abstract string SourcerUrl { get; }

	}

	public class PrivacyDisclaimerWevViewPage : ContentPage
	{
		/// <summary>
		/// SourcerUrl is read once, when the page is built, so an already built page keeps its
		/// address.
		/// </summary>
		public PrivacyDisclaimerWevViewPage(IPrivacyDisclaimerService service)
		{
			Padding = new Thickness(0, 0, 0, 0);
			StackLayout layout = new StackLayout { };
			layout.Children.Add(new WebView { Source = service.SourcerUrl, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand });
			Content = layout;
		}
	}
}
