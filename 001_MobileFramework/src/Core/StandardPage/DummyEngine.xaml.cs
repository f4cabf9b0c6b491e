/*
 * Fills labels with a message (a fixed default when null), screen width and height, app version
 * and OS version, all read once at construction from the DeviceService and AppEngine singletons.
 */
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using Xamarin.Forms.Xaml;

namespace MobileFramework.Core.StandardPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DummyEngine : ContentPageEngine
    {
        public DummyEngine() : this(null)
        {
        }

        public DummyEngine(string text)
        {
            // Must run before the label assignments below, since it creates the named labels they
            // write to.
            InitializeComponent();

            message.Text = text ?? "Dummy page :P";

            var screenMetrics = DeviceService.Instance.MainDisplay;
            width.Text = "Screen width: " + screenMetrics.Width + " dp";
            height.Text = "Screen height: " + screenMetrics.Height + " dp";

            AppEngine engine = AppEngine.Instance;
            appVersion.Text = "App version: " + engine.VersionManager.AppVersion;
            osVersion.Text = "OS version: " + DeviceService.Instance.OSVersion;
        }
    }
}
