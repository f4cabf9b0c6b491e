using Xamarin.Forms;

namespace MobileFramework.OnPlatform
{
    /// <summary>
    /// Platform touches on the page being shown: the page is handed over, then its title.
    /// </summary>
    public interface IPageHelper
    {
        Page Page { set; }

        void SetTitle(string text);
    }
}
