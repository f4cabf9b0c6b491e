/*
 * List item contract with a settable background color and a settable selected flag.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.ListView
{
    public interface ICustomSelectableListItem
    {
        Color BackgroundColor { get; set; }
        bool Selected { get; set; }
    }
}
