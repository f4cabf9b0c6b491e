/*
 * Shows an app information screen: it builds a bound view model, sizes the app logo and any vendor
 * logos from the device's drawable grid, and loads the view model's data. The version check runs
 * on the first appearance, and the view model saves its data each time the page disappears.
 */
using MobileFramework.App.Version;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Image = Xamarin.Forms.Image;

namespace MobileFramework.Core.StandardPage
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppInformationPage : ContentPageEngine, IAppExitDisabled
    {
        private readonly InfoAppViewModel vm;
        private readonly AppVersionHelper appVersionHelper;

        public AppInformationPage(IAppInformationService service) : base(service)
        {
            InitializeComponent();
            // The same view model instance is the binding context, is loaded at the end of the
            // constructor and is saved on disappearing.
            BindingContext = vm = new InfoAppViewModel(this);

            appVersionHelper = new AppVersionHelper(this);

            // setzen der Bildgröße
            int gridheightPhyDev = DeviceService.Instance.Display.DrawableGridHeight;
            int gridwidthPhyDev = DeviceService.Instance.Display.DrawableGridWidth;

            // Logos are square at 42% of the smaller grid side, so a 400 by 700 grid gives 400 *
            // 0.42 = 168, truncated to an int.
            int lengthImage = ((gridwidthPhyDev < gridheightPhyDev) ? gridwidthPhyDev : gridheightPhyDev);
            lengthImage = (int)(lengthImage * 0.42);

            var logoCons = service.LogoAppImageSource;
            logoApp.Source        = logoCons;
            logoApp.WidthRequest  = lengthImage;
            logoApp.HeightRequest = lengthImage;

            // With a null vendor list no vendor images are added; otherwise each one is appended
            // to the container in list order, at the app logo's size.
            if (service.LogoVendorImageSource != null)
            {
                foreach (var logo in service.LogoVendorImageSource)
                {

                    var logoVendor = new Image { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Start, Aspect = Aspect.AspectFit };
                    logoVendor.Source        = logo;
                
                    logoVendor.WidthRequest  = lengthImage;
                    logoVendor.HeightRequest = lengthImage;
                
                    container.Children.Add(logoVendor);
                }
            }

            vm.LoadData();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

       protected override void OnAppearingFirstTime()
        {
            base.OnAppearingFirstTime();
            // This is called from the first-appearance override only, so returning to the page
            // does not check the version again.
            appVersionHelper.CheckNewVersion4AppInfo();

        }


        protected override void OnDisappearing()
        {
            // Data is saved before the base disappearing logic runs.
            vm.SaveData();
            base.OnDisappearing();
        }
    }
}
