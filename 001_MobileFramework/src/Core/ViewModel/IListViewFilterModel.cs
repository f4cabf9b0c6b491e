/*
 * Read-only filter panel state, two icon strings, and a command for opening and closing.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel;

public interface IListViewFilterModel
{
    bool IsFilterOpened { get; }
    string FilterOpenIcon { get; }
    string FilterRefreshIcon { get; }

    Command FilterOpenCloseCommand { get; }
}
