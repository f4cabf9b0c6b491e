/*
 * Builds the login page's view model, handing the page to the framework base class and exposing a
 * banner image read from app resources.
 */
using MobileFramework.Configuration;
using static MobileFramework.Configuration.Designer;
using Xamarin.Forms;

namespace Module.Core.Login
{
    public class LoginMenuViewModel : MobileFramework.Engine.Module.LoginMenuViewModelBase<LoginPage>
    {
        public LoginMenuViewModel(LoginPage page) : base(page)
        {
            // The banner is loaded once, when the view model is created.
            LogoImageSource = MobileFramework.Configuration.Designer.Support.GetImageFromAppResource("login-banner.png", false);
        }

        public ImageSource LogoImageSource { get; set; }
    }
}
