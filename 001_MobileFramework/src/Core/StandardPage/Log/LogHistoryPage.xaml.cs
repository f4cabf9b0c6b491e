/*
 * Shows the log history list, bound to a LogHistoryViewModel created with the page, and asks it to
 * load the data each time the page appears.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using MobileFramework.Configuration;
using MobileFramework.Core.ViewModel;
using MobileFramework.Database;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Localization;

namespace MobileFramework.Core.StandardPage.Log
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogHistoryPage : ContentPageEngine, IAppExitDisabled
    {
        private LogHistoryViewModel vm;
        public LogHistoryPage()
        {
            // This is set before InitializeComponent, so the XAML bindings are created against the
            // view model.
            this.BindingContext = vm = new LogHistoryViewModel(this);
            InitializeComponent();
            // Without this flag, LoadData returns at once without loading anything.
            vm.BookingReload = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            vm.LoadData();
        }
    }
}
