/*
 * Paging and refresh state for a list footer: settable page counters, four navigation commands,
 * and a pull-to-refresh flag with Refresh and RefreshCommand.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel;

public interface IListViewFooterModel
{
    int CurrentPage { get; set; }

    int PageSize { get; set; }

    int Pages { get; set; }

    int CurrentPageElement { get; set; }

    /// <summary>
    /// The first and last element indexes of the current page are separate settable values, and the
    /// interface does not derive them.
    /// </summary>
    int CurrentPageFirstElement { get; set; }

    int CurrentPageLastElement { get; set; }

    int CurrentTotalElement { get; set; }

    Command FirstPageCommand { get; }
    Command LastPageCommand { get; }
    Command BeforePageCommand { get; }
    Command NextPageCommand { get; }

    bool IsPullToRefreshEnabled { get; }

    bool IsRefreshing { get; set; }

    void Refresh();
    Command RefreshCommand { get; }
}
