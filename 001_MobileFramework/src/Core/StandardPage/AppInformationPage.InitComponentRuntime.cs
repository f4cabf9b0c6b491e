/*
 * Loads this page's XAML markup into the instance, then stores the elements named "container" and
 * "logoApp" in fields for the rest of the class.
 */
namespace MobileFramework.Core.StandardPage
{
    public partial class AppInformationPage : ContentPageEngine, IAppExitDisabled
    {
        // Methods
        private void __InitComponentRuntime()
        {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml<MobileFramework.Core.StandardPage.AppInformationPage>(this, typeof(MobileFramework.Core.StandardPage.AppInformationPage));
            // These lookups must follow LoadFromXaml, because the element names exist only after
            // the markup is loaded.
            container = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "container");
            logoApp = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.Image>(this, "logoApp");
        }
    }
}
