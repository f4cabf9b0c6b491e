/*
 * Base view model for grid menu pages. GridElementCommand takes the tapped GridCellInfo as its
 * parameter and passes it to GridCellTapEvent, which each subclass implements to handle the tap.
 */
using MobileFramework.Core.Utility.Designer;
using MobileFramework.Engine.Service;
using MobileFramework.Http;
using MobileFramework.Http.Input.DTO;
using MobileFramework.Http.Output.DTO;
using MobileFramework.Localization;
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel
{
    public abstract class GridMenuViewModelBase<TPage> : ContentPageViewModelBase<TPage>, IGridMenuViewModel where TPage : Page
    {
        public GridMenuViewModelBase(TPage page) : base(page)
        {
        }

        public Command GridElementCommand => this.BindedCommand<GridCellInfo>((item) =>
        {
            GridCellTapEvent(item);
        }, "GridElementCommand");

        public abstract void GridCellTapEvent(GridCellInfo cellInfo);
    }
}
