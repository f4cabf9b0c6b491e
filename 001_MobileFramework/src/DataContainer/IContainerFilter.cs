namespace MobileFramework.DataContainer
{
    /// <summary>
    /// Marker of the filter a data container sends with its request (EmptyContainerFilter).
    /// </summary>
    public interface IContainerFilter
    {
    }
}
