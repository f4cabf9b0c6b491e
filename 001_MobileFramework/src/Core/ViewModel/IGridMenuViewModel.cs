/*
 * Handles grid cell taps through GridCellTapEvent and exposes a GridElementCommand for binding.
 */
using MobileFramework.Core.Utility.Designer;
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel;

public interface IGridMenuViewModel
{
    void GridCellTapEvent(GridCellInfo cellInfo);
    Command GridElementCommand { get; }
}
