// Stands in for Xamarin.Essentials AppInfo: name, package, version and build read from the app's assembly.
using System;
using System.Reflection;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public enum AppTheme
    {
        Unspecified,
        Light,
        Dark
    }

    public static class AppInfo
    {
        static Assembly appAssembly;

        /// <summary>The app's assembly: the one set here (by the device or a test), else the running Forms Application's, else the entry assembly.</summary>
        public static Assembly AppAssembly
        {
            get => appAssembly ?? Application.Current?.GetType().Assembly ?? Assembly.GetEntryAssembly();
            set => appAssembly = value;
        }

        /// <summary>The assembly title (by default the assembly name).</summary>
        public static string Name => AppAssembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? AppAssembly.GetName().Name;

        public static string PackageName => AppAssembly.GetName().Name.ToLowerInvariant();

        /// <summary>The informational version without its "+source" suffix, else major.minor.build.</summary>
        public static string VersionString =>
            (AppAssembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? AppAssembly.GetName().Version.ToString(3)).Split('+')[0];

        public static Version Version => Version.TryParse(VersionString, out var version) ? version : AppAssembly.GetName().Version;

        /// <summary>The build number: the fourth part of the assembly version.</summary>
        public static string BuildString => AppAssembly.GetName().Version.Revision.ToString();

        /// <summary>The system theme as the Forms platform reports it.</summary>
        public static AppTheme RequestedTheme => (AppTheme)(int)Device.PlatformServices.RequestedTheme;
    }
}
