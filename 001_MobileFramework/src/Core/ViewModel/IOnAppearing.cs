/*
 * Declares a single parameterless OnAppearing method with no return value.
 */
namespace MobileFramework.Core.ViewModel;

public interface IOnAppearing
{
    void OnAppearing();
}
