using MobileFramework.Configuration.Data;
using MobileFramework.Engine.Service;
using MobileFramework.Localization;
using MobileFramework.Log;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration
{
    /// <summary>
    /// The static configuration of the running app: the app project and its Config.json, the
    /// platform project (the app head), debug mode and localization setup.
    /// </summary>
    [Preserve(AllMembers = true)]
    public static class Config
    {
        private const string PREFERENCES_DEBUG_MODE = "DEBUG_MODE";

        /// <summary> Read from "&lt;Project.Namespace&gt;.Config.Config.json"; null before Initialize. </summary>
        public static ConfigData ConfigData { get; private set; }

        /// <summary> The app project (assembly and namespace of the Application); null before Initialize. </summary>
        public static ProjectCoordinate Project { get; private set; }

        public static bool IsDebug { get; private set; }

        /// <summary>
        /// True when the config names a LOCALHOST server (Server.LOCALHOST with an Address), i.e.
        /// the app is set up to run against a local development server.
        /// </summary>
        public static bool IsLocalhost => !string.IsNullOrWhiteSpace(ConfigData?.Server?.LOCALHOST?.Address);

        /// <summary>
        /// Debug mode is the one saved by ChangeDebugModeAsync (the app information easter egg)
        /// when there is one, else whether the framework was built in Debug.
        /// </summary>
        public static void DebugRecognition()
        {
#if DEBUG
            const bool buildDebug = true;
#else
            const bool buildDebug = false;
#endif
            IsDebug = Preferences.Get(PREFERENCES_DEBUG_MODE, buildDebug);
        }

        /// <summary>
        /// Sets the app project and reads its Config.json. A missing file alerts the user and kills
        /// the application, as a missing theme does.
        /// </summary>
        public static bool Initialize(Assembly assembly, string @namespace)
        {
            Project = new ProjectCoordinate(assembly, @namespace);
            var found = Support.ReadFile(assembly, @namespace + ".Config.Config.json", (file) =>
            {
                ConfigData = JsonConvert.DeserializeObject<ConfigData>(file.ReadToEnd());
            });
            if (!found)
            {
                DialogService.Instance.Alert("Config", "Not valid configuration file found: EXIT!", () => MobileFramework.OnPlatform.PlatformHelper.Instance.KillApplication());
                return false;
            }
            Logger.Instance.Debug(() => "Config inizialization with success!");
            return true;
        }

        /// <summary>
        /// Turns debug mode on or off; with save the mode is kept across restarts. The action gets
        /// the new mode on the main thread.
        /// </summary>
        public static Task ChangeDebugModeAsync(bool debug, Action<bool> action = null, bool save = false)
        {
            IsDebug = debug;
            if (save)
                Preferences.Set(PREFERENCES_DEBUG_MODE, debug);
            Logger.Instance.Info(() => "Debug mode " + (debug ? "ON" : "OFF"));
            return Device.InvokeOnMainThreadAsync(() => action?.Invoke(debug));
        }

        /// <summary> Resources of the app, looked up after the page's own and before the global ones. </summary>
        public static void AddApplicationLocalizationCoordinate(Type type)
        {
            TranslateExtension.AppLocalizationCoordinate = new LocalizationCoordinate(type);
        }

        /// <summary> Resources shared by all apps, looked up after the app's ones. </summary>
        public static void AddGlobalLocalizationCoordinate(Type type)
        {
            TranslateExtension.GlobalLocalizationCoordinate = new LocalizationCoordinate(type);
        }

        public class ProjectCoordinate
        {
            public ProjectCoordinate(Assembly assembly, string @namespace)
            {
                Assembly = assembly;
                Namespace = @namespace;
            }

            public Assembly Assembly { get; }
            public string Namespace { get; }
        }

        /// <summary>
        /// The platform project (the app head), set by its Application before the app starts; its
        /// own Config files override the app's ones.
        /// </summary>
        public static class Platform
        {
            public static ProjectCoordinate Project { get; private set; }
            public static Scenario Scenario { get; private set; }

            public static void Initialize(Assembly assembly, string @namespace, Scenario scenario)
            {
                Project = new ProjectCoordinate(assembly, @namespace);
                Scenario = scenario;
            }
        }

        public static class Support
        {
            /// <summary>
            /// Hands the embedded resource to the action and returns true; a missing resource is
            /// logged and false returned.
            /// </summary>
            public static bool ReadFile(Assembly assembly, string resourceName, Action<StreamReader> action)
            {
                var stream = assembly.GetManifestResourceStream(resourceName);
                if (stream == null)
                {
                    Logger.Instance.Warn(() => "Not found resource: '" + resourceName + "'");
                    if (IsDebug)
                        Designer.Support.PrintResourceName(assembly);
                    return false;
                }
                using (var file = new StreamReader(stream))
                {
                    action(file);
                }
                return true;
            }

            public static ILocalize Localizer()
            {
                return DependencyService.Get<ILocalize>();
            }

            /// <summary>
            /// The culture chosen by the user in the language setting (Preference USER_CULTURE),
            /// else the device's. The device culture becomes the translations' default and the
            /// user's choice their override; the one returned is also set on the platform.
            /// </summary>
            public static CultureInfo SetupLocalization()
            {
                var localize = Localizer();
                var deviceCulture = localize.GetCurrentCultureInfo();
                TranslateExtension.SetLocale(deviceCulture);
                I18n.LoadUserLocale();
                var culture = TranslateExtension.UserCulture ?? deviceCulture;
                localize.SetLocale(culture);
                return culture;
            }
        }
    }
}
