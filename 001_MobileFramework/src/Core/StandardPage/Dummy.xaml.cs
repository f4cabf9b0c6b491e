/*
 * Shows a message plus screen size, app version and OS version, read once at construction from the
 * DeviceService and AppEngine singletons into labels named in XAML.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MobileFramework.Engine;
using MobileFramework.Engine.Service;

namespace MobileFramework.Core.StandardPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dummy : ContentPage
    {
        public Dummy() : this(null)
        {
        }

        public Dummy(string text)
        {
            InitializeComponent();

            // Null, as passed by the parameterless constructor, falls back to the default text; an
            // empty string shows as empty.
            message.Text = text is null ? "Dummy page :P" : text;

            var screenInfo = DeviceService.Instance.MainDisplay;

            width.Text = "Screen width: " + screenInfo.Width + " dp";
            height.Text = "Screen height: " + screenInfo.Height + " dp";

            var appEngine = AppEngine.Instance;

            appVersion.Text = "App version: " + appEngine.VersionManager.AppVersion;

            osVersion.Text = "OS version: " + DeviceService.Instance.OSVersion.ToString();
        }
    }
}
