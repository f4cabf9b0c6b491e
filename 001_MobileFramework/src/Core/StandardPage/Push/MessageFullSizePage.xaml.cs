/*
 * Holds the message a full-size page shows: the constructor takes a list item and keeps it, along
 * with its entity, in properties stored through the base class's BindingGet and BindingSet.
 */
using MobileFramework.Database.Entity.v2;

#nullable enable
namespace MobileFramework.Core.StandardPage.Push
{
    public class MessageFullSizeViewModel : ViewModel.ContentPageViewModelBase<MessageFullSizePage>
    {
        public MessageFullSizeViewModel(MessageListItem item, MessageFullSizePage page) : base(page)
        {
            this.Item = item;
            // Entity is read from the item once, at construction, so both properties start out
            // describing the same message.
            this.Entity = item.Entity;
        }

        public MessageListItem Item { get => BindingGet<MessageListItem>(); set => BindingSet(value); }
        public MessageEntity Entity { get => BindingGet<MessageEntity>(); set => BindingSet(value); } 
    }
}
