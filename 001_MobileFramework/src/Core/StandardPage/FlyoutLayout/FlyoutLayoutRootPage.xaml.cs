/*
 * Builds the app's root flyout page from the module's options. The constructor first picks a
 * default detail service if none was configured, then decides whether the Android workaround is
 * needed, and only then builds the flyout menu page and the detail page. The workaround flag is
 * shared with GetDetailPage and OnAppearing. When the flag is set, the page starts with an empty
 * detail page, and half a second after it first appears it navigates to the first detail service.
 * The hardware back button is handed to the engine's navigation.
 */
using System;
using MobileFramework.Configuration;
using FlyoutPage = Xamarin.Forms.FlyoutPage;
using MobileFramework.Core.Utility;
using MobileFramework.Engine;
using MobileFramework.Engine.Module;
using MobileFramework.Engine.Service;
using MobileFramework.Log;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Page = Xamarin.Forms.Page;

namespace MobileFramework.Core.StandardPage.FlyoutLayout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FlyoutLayoutRootPage : FlyoutPage
	{

        /// <summary>
        /// Options taken from the module's Configurator. The constructor may fill in
        /// FirstDetailService on it, and GetMasterPage may fill in FlyoutMenuType, so defaults are
        /// written onto this value.
        /// </summary>
        private readonly FlyoutLayoutOptions Options;

        /// <summary>
        /// Set only on Android when the M6 system version check fails. OnAppearing clears it inside
        /// its delayed action, so the delayed navigation runs once.
        /// </summary>
        private bool workaroundLollipop = false;
		public FlyoutLayoutRootPage (FlyoutLayoutModuleBase service)
		{
			InitializeComponent ();
            Options = service.Configurator;

            // Fallback order: use the service of the flyout menu's first entry, or else a
            // DummyServiceDescriptor, so GetDetailPage and OnAppearing always have a descriptor to
            // use.
            if (Options.FirstDetailService is null)
            {
                if (AppEngine.Instance.FlyoutMenu.First().Service != null)
                {
                    Options.FirstDetailService = AppEngine.Instance.FlyoutMenu.First()?.Service;
                }
                else
                {
                    Options.FirstDetailService = new DummyServiceDescriptor();
                }
            }

            if (AppPlatform.Android)
            {
                workaroundLollipop = !DeviceService.Instance.Check.CheckSystemVersion((int)Design.Xamarin.BuildVersion.M6);
                MobileFramework.Log.Logger.Instance.Warn(() => "Set workaround Lollipop = true");
            }

            FlyoutLayoutBehavior = Options.FlyoutLayoutBehavior;

            // These calls must come after workaroundLollipop is set, because GetDetailPage reads
            // it to choose the empty placeholder page.
            Flyout = GetMasterPage(Options);
            Detail = GetDetailPage(Options);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Closes the flyout every time the root page appears.
            IsPresented = false;
            On<iOS>().SetUseSafeArea(true);

            if (workaroundLollipop)
            {
                // Waits 500 ms, then runs on the main thread. It clears the flag before navigating
                // to a new instance of the first detail service, which replaces the empty
                // placeholder.
                AppEngine.AsyncAction(TimeSpan.FromMilliseconds(500),
                                      () => AppEngine.BeginInvokeOnMainThread(() =>
                {
                    workaroundLollipop = false;
                    var app = Options.FirstDetailService.Service();
                    AppEngine.Instance.Navigation.GoTo(app, true);
                }));
            }
        }

        private Page GetMasterPage(FlyoutLayoutOptions options)
        {
            if (options.FlyoutMenuType is null)
                options.FlyoutMenuType = typeof(FlyoutMenuPage);

            var page = AppModuleSupport.Instance.OpenPageFromType(options.FlyoutMenuType, options);
            // A menu page without a title takes the flyout menu's Title, which defaults to "Menu".
            if (string.IsNullOrWhiteSpace(page.Title))
            {
                page.Title = AppEngine.Instance.FlyoutMenu.Title;
            }

            // A menu page without an icon gets a default glyph from the Material Design Icons
            // font.
            if (page.IconImageSource is null)
            {
                page.IconImageSource = new FontImageSource
                {
                    FontFamily = FontFamily.MaterialDesignIcons,
                    Glyph = "\udb80\udf5c"
                };
            }
            return page;
        }

        private Page GetDetailPage(FlyoutLayoutOptions options)
        {
            // Placeholder detail page with no root content; OnAppearing fills it by navigation
            // later.
            if (workaroundLollipop)
            {
                var empty = new CustomNavigationPage();
                Designer.OnPlatform.Designer.SetupStatusBar(empty);
                return empty;
            }

            // Looks up the module by the descriptor's name, wraps its root page in a
            // CustomNavigationPage, and applies the platform status bar setup.
            var module = AppEngine.Instance.ModuleMapping.GetModule(options.FirstDetailService.Name);
            var page = new CustomNavigationPage(module.OpenRootPage());
            Designer.OnPlatform.Designer.SetupStatusBar(page);
            return page;
        }

        protected override bool OnBackButtonPressed()
        {
            // The engine's result tells Xamarin.Forms whether the back press was handled.
            return AppEngine.Instance.Navigation.BackButtonAction();
        }
    }
}
