/*
 * Declares one parameterless OnAppearingFirstTime method, separate from the IOnAppearing contract.
 */
namespace MobileFramework.Core.ViewModel;

public interface IOnAppearingFirstTime
{
    void OnAppearingFirstTime();
}
