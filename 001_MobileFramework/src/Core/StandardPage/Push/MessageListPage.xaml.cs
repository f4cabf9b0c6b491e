/*
 * Hosts the message list, creating its view model and setting BookingReload so that its load
 * methods do not exit early.
 */
using MobileFramework.Configuration;
using MobileFramework.Core.Utility.ListView;
using MobileFramework.Database.Entity;
using MobileFramework.Database.Entity.v2;
using Newtonsoft.Json;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace MobileFramework.Core.StandardPage.Push
{
    public partial class MessageListPage : ContentPageEngine, IAppExitDisabled
    {
        MessageListViewModel vm;
        
        public MessageListPage()
        {
            InitializeComponent();
            
            BindingContext = vm = new MessageListViewModel(this);
            vm.BookingReload = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each time the page appears, the list is refreshed from the server.
            vm.LoadData();
        }

        protected override void OnAppearingFirstTime()
        {
            base.OnAppearingFirstTime();
            // On first appearance, locally stored messages are shown straight away without waiting
            // for a server call.
            vm.ReadLocalData();
        }
    }
}
