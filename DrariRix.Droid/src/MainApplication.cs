/*
 * Builds the DrariRix Android application. The base class is given the main activity type and
 * Scenario.Google, and the constructor then maps each framework platform interface to its Android
 * class through DependencyService.
 */
using System;
using Android.App;
using Android.Runtime;
using MobileFramework.Configuration;
using MobileFramework.Droid;
using MobileFramework.Droid.Configuration;
using MobileFramework.Droid.Localization;
using MobileFramework.Droid.Main;
using MobileFramework.Droid.OnPlatform;
using MobileFramework.Localization;
using MobileFramework.OnPlatform;
using Xamarin.Forms;

namespace MobileApp.Droid
{
    /// <summary>
    /// The DrariRix application: its main activity, and the platform services the framework asks DependencyService for.
    /// </summary>
    [Application(Label = "DrariRix")]
    public class MainApplication : MainApplicationBase
    {
        /// <summary>
        /// The Android runtime calls this handle-and-ownership constructor to create the
        /// application object. The base constructor runs before this body, so anything it resolves
        /// through DependencyService finds none of the registrations below.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer)
            : base(typeof(MainActivity), handle, transer, Scenario.Google)
        {
            // With the default fetch target, DependencyService.Get makes one shared instance of
            // the registered class on its first request.
            DependencyService.Register<ILogService, LogService>();
            DependencyService.Register<IFile, File>();
            DependencyService.Register<IDesignerPlatform, MobileFramework.Droid.Configuration.DesignerPlatform>();
            DependencyService.Register<IPlatformHelper, MobileFramework.Droid.OnPlatform.PlatformHelper>();
            DependencyService.Register<ILaunchHelper, LaunchHelper>();
            DependencyService.Register<IOperatingSystemChecker, OperatingSystemChecker>();
            DependencyService.Register<IDisplay, Display>();
            DependencyService.Register<IShare, Share>();
            DependencyService.Register<IAudioHelper, AudioHelper>();
            DependencyService.Register<IMicrosoftAppCenterHelper, MicrosoftAppCenterHelper>();
            DependencyService.Register<ILocalize, Localize>();
        }
    }
}
