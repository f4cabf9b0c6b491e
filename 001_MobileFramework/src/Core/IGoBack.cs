/*
 * Declares four parameterless back-navigation operations; none takes arguments or returns a value.
 */
namespace MobileFramework.Core;

public interface IGoBack
{
    void GoBack();
    void GoBackToRoot();
    void GoBackAlways();
    void GoBackToRootAlways();
}
