/*
 * Builds the rows of the push message list from locally stored messages. It can either show them
 * directly or fetch from the server first and then reload the local store. Both paths do nothing
 * unless BookingReload is set, and both reset the search parameters before assigning SetupData.
 */
using System.Collections.Generic;
using MobileFramework.Core.Utility.ListView;
using MobileFramework.Core.ViewModel;
using MobileFramework.Database.Entity.v2;

namespace MobileFramework.Core.StandardPage.Push
{
    public class MessageListViewModel : ListViewModelBase<MessageListPage, MessageListItem, MessageEntity>
    {
        public MessageListViewModel(MessageListPage page) : base(page)
        {
        }

        protected override MessageListItem BuildListItem(MessageEntity entity, int index)
        {
            // The index is not used; every row is built only from its entity and this view model.
            return new MessageListItem(entity, this);
        }
        
         public override void LoadData()
        {
            if (!BookingReload) return;

            // Prepara i parametri di ricerca...
            ResetSearchData(false);

            appEngine.PushMessageManager.GetMessagesFromServerAsync(false, true, () =>
            {
                // SetupData is replaced only when the server fetch calls back, so the list keeps
                // its previous contents until then.
                SetupData = appEngine.PushMessageManager.GetValidLocalMessages();
            });

            // The refresh indicator is cleared as soon as the request starts, not when the server
            // responds.
            IsRefreshing = false;
        }

        public void ReadLocalData()
        {
            if (!BookingReload) return;

            // Prepara i parametri di ricerca...
            ResetSearchData(false);

            SetupData = appEngine.PushMessageManager.GetValidLocalMessages();

            IsRefreshing = false;
        }

        public override void OnDataChange(List<MessageEntity> data, int total)
        {
            // Non implementato, no codice...
        }
    }
}
