/*
 * Gives a page a read-only integer TabIndex; the interface declares no setter.
 */
namespace MobileFramework.Core
{
    public interface ITabPage
    {
        int TabIndex { get; }
    }
}
