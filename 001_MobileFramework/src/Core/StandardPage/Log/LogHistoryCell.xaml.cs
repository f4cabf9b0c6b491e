/*
 * A ViewCell whose displayed content comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.Log {

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LogHistoryCell : ViewCell {


		public LogHistoryCell() {
			// Builds the XAML-declared views; without this call the cell shows nothing.
			InitializeComponent();
		}

	}

}
