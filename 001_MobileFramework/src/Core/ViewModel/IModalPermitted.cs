/*
 * Adds a modal close button and exposes its icon and its text.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel;

public interface IModalPermitted
{
    void AddModalCloseButton();

    ImageSource CloseButtonIcon { get; }

    string CloseButtoneText { get; }
}
