/*
 * Supplies the log history list. LoadData fetches all stored logs through the local log manager
 * into SetupData, and each entity becomes a LogHistoryItem.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using MobileFramework.Database;
using MobileFramework.Configuration;
using Xamarin.Essentials;
using MobileFramework.Core.Utility.ListView;
using MobileFramework.Core.ViewModel;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Log;

namespace MobileFramework.Core.StandardPage.Log
{
    public class LogHistoryViewModel : ListViewModelBase<LogHistoryPage, LogHistoryItem, LogEntity>
    {
        public LogHistoryViewModel(LogHistoryPage page) : base(page)
        {
        }

        #region Implements ListViewModelBase
        /// <summary>
        /// The index is not used, so every row is built the same way.
        /// </summary>
        protected override LogHistoryItem BuildListItem(LogEntity entity, int index)
        {
            return new LogHistoryItem(entity, this);
        }

        public override void LoadData()
        {
            // Nothing is reloaded unless BookingReload has been set to true, as the page's
            // constructor does.
            if (BookingReload == false)
                return;

            ResetSearchData(false);
            SetupData = appEngine.LocalLogManager.List();

            // Set to false once the new data has been assigned.
            this.IsRefreshing = false;
        }

        /// <summary>
        /// Left empty, so data change notifications cause no extra work in this view model.
        /// </summary>
        public override void OnDataChange(List<LogEntity> data, int total)
        {
        }
        #endregion
    }
}
