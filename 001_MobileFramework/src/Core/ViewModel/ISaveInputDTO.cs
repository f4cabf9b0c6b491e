namespace MobileFramework.Core.ViewModel
{
    /// <summary>
    /// Marker of the data a tabbed page view model saves (ITabbedPageViewModelWithSaveInputDTO).
    /// </summary>
    public interface ISaveInputDTO
    {
    }
}
