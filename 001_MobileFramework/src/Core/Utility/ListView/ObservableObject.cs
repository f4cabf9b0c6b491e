/*
 * Base for list models that raise PropertyChanged; OnPropertyChanged fills in the calling member's
 * name, so a property setter can call it without arguments.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MobileFramework.Core.Utility.ListView
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
