/*
 * A minimal INotifyPropertyChanged base for list items, marked obsolete in favour of
 * EntityListItemViewModel. OnPropertyChanged fills in the property name through CallerMemberName,
 * so calling it with no argument inside a setter reports that setter's property.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MobileFramework.Core.Utility.ListView
{
    [System.Obsolete("Usare EntityListItemViewModel<MyEntity, MyParentViewModel>")]
    public abstract class ObservableListItem : INotifyPropertyChanged
    {
        /* ************************************************************************************************* */

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /* ************************************************************************************************* */
    }
}
