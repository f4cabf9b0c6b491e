/*
 * Subclasses NavigationPage without added behavior; both constructors only forward, the second
 * passing its root page.
 */
using Xamarin.Forms;

namespace MobileFramework.Core.StandardPage
{
    public class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage()
        {
        }

        public CustomNavigationPage(Page root) : base(root)
        {
        }
    }
}
