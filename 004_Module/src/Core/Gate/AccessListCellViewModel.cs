/*
 * Wraps one AccessRequestHistory entity for a list cell under an AccessListViewModel parent,
 * holding settable display values for the truck plate, expected load time and status icon.
 */
using MobileFramework.Core.Utility;
using Module.Database.Entity.v1;
using Xamarin.Forms;

namespace Module.Core.Gate
{
    public class AccessListCellViewModel : MobileFramework.Core.Utility.ListView.EntityListItemViewModel<AccessRequestHistory, AccessListViewModel>
    {

        /// <summary>
        /// Only hands both arguments to the base class; the display properties stay unset until
        /// assigned elsewhere.
        /// </summary>
        public AccessListCellViewModel(AccessRequestHistory entity, AccessListViewModel parentViewModel) : base(entity, parentViewModel)
        {

        }

        public string TruckPlate { get; set; }

        public string ExpectedLoadTime { get; set; }
        public Color StatusIconColor { get; set; }

        public string StatusIconName { get; set; }

    }
}
