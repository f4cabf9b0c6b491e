/*
 * Pairs appearing and disappearing action hooks with a read-only ShowPanel flag.
 */
namespace MobileFramework.Core.ViewModel;

public interface ISetup
{
    void OnAppearingAction();

    void OnDisappearingAction();

    bool ShowPanel { get; }
}
