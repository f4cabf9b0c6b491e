/*
 * Shows one message full size by building a view model from the given list item and this page,
 * then binding the page to it.
 */
using MobileFramework.Configuration;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage.Push
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageFullSizePage : ContentPageEngine
    {
        private readonly MessageFullSizeViewModel vm;

        public MessageFullSizePage(MessageListItem item)
        {
            InitializeComponent();
            // The same view model goes into the field and BindingContext, so the page can reach it
            // later.
            BindingContext = vm = new MessageFullSizeViewModel(item, this);
        }
    }
}
