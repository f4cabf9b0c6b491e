/*
 * Marker filter with no members, used when a loader is given no filter.
 */
namespace MobileFramework.DataContainer
{
    public class EmptyContainerFilter : IContainerFilter
    {
    }
}
