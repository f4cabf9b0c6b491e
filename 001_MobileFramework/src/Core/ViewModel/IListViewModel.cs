/*
 * A settable BookingReload flag, a read-only ShowListView, and a parameterless LoadData method.
 */
namespace MobileFramework.Core.ViewModel;

public interface IListViewModel
{
    bool BookingReload { get; set; }
    bool ShowListView { get; }
    void LoadData();
}
