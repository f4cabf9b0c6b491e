/*
 * Builds the app's light and dark themes from embedded JSON resources and exposes their values
 * through static properties. Initialize reads the main project's theme.json and then merges the
 * platform project's device-specific file over it. The dark theme starts as a copy of the merged
 * light tree, and theme.dark.json plus the platform dark file are merged on top. Every style
 * property reads DesignData.CurrentThemeData, so Initialize must return true before any property
 * is read. DesignerPlatform looks up the platform designer from DependencyService the first time
 * it is needed.
 */
using MobileFramework.Log;
using MobileFramework.Configuration.Design;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MobileFramework.Engine.Service;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileFramework.Configuration
{
    /// <summary>
    /// The static desigener manager.
    /// </summary>
    /// <seealso cref="Designer"/>
    [Preserve(AllMembers = true)]
    public class Designer
    {
        /// <summary>
        /// Shared converter and helper instance, used below by the button text colour fallbacks.
        /// </summary>
        public static readonly DesignerSupport Support = new DesignerSupport();
        /// <summary>
        /// Wrapper that looks up the platform designer implementation only when it is first used.
        /// </summary>
        public static readonly DesignerPlatform OnPlatform = new DesignerPlatform();
        //----------------------------------------------------
        //DesignData
        //----------------------------------------------------
        #region DesignData
        public static DesignData DesignData { get; private set; }
        #endregion
        //----------------------------------------------------
        //StaticDesign
        //----------------------------------------------------
        #region StaticDesign
        /// <summary>
        /// Initialize variable and configuration.
        /// </summary>
        /// <param name="path">The local path default is "Config".</param>
        public static bool Initialize(string path = "Config")
        {
            // Stops with an alert and returns false when the main project is missing. Returns
            // false with an alert when no base theme is loaded. Otherwise sets DesignData with
            // both themes and returns true.
            var logger = Logger.Instance;
            logger.Debug(() => "Initialize Designer");
            if (Config.Project == null)
            {
                // The alert's callback kills the application, and false is returned at once so no
                // theme work runs without a project.
                DialogService.Instance.Alert("Designer", "Not valid configuration, MainApplicationProject missing: EXIT!", () => MobileFramework.OnPlatform.PlatformHelper.Instance.KillApplication());
                return false;
            }
            // An empty or whitespace path falls back to the same default as the parameter.
            if (string.IsNullOrWhiteSpace(path)) path = "Config";
            JObject themeLightJObject = null;
            // The resource name is built as Namespace.path.theme.json, so namespace "MyApp" with
            // path "Config" gives "MyApp.Config.theme.json". If the callback does not run,
            // themeLightJObject stays null and the check further down ends initialization.
            Config.Support.ReadFile(Config.Project.Assembly, Config.Project.Namespace + "." + path + ".theme.json", (file) =>
            {
                using (JsonTextReader reader = new JsonTextReader(file))
                {
                    themeLightJObject = (JObject)JToken.ReadFrom(reader);
                }
            });
            JObject platformThemLightJObject = null;
            string id = null;
            // The idiom prefix is only computed when a platform project exists, and the dark-theme
            // lookup below reuses it.
            if (Config.Platform.Project != null)
            {
                //Eseguo il test di come disegnare la pagina se in base alla tipologia di device
                try
                {
                    // With the split disabled, id stays null and concatenates as an empty string,
                    // so the platform file is plain "theme.json".
                    if (Config.ConfigData.App.ConfigDesignIdiomSplit)
                    {
                        // Idioms other than phone and tablet use the phone files.
                        if (TargetIdiom.Phone.Equals(Device.Idiom)) { id = "phone-"; }
                        else if (TargetIdiom.Tablet.Equals(Device.Idiom)) { id = "tablet-"; }
                        else { id = "phone-"; }
                    }
                }
                catch (System.Exception)
                {
                    // If reading the configuration throws, the prefix becomes the bracketed idiom
                    // name, e.g. "[Phone]", giving "….Config.[Phone]theme.json".
                    id = "[" + Device.Idiom.ToString() + "]";
                }
                // A tablet with platform namespace "MyApp.Droid" and path "Config" looks up
                // "MyApp.Droid.Config.tablet-theme.json".
                Config.Support.ReadFile(Config.Platform.Project.Assembly, Config.Platform.Project.Namespace + "." + path + "." + id + "theme.json", (file) =>
                {
                    using (JsonTextReader reader = new JsonTextReader(file))
                    {
                        platformThemLightJObject = (JObject)JToken.ReadFrom(reader);
                        // The platform values override matching keys in the base theme. With
                        // MergeArrayHandling.Merge, array items are merged by index rather than
                        // replaced.
                        themeLightJObject.Merge(platformThemLightJObject, new JsonMergeSettings
                        {
                            MergeArrayHandling = MergeArrayHandling.Merge
                        });
                    }
                });

            }
            // This check runs after the platform merge, so a platform file alone cannot supply the
            // theme.
            if (themeLightJObject == null)
            {
                DialogService.Instance.Alert("Designer", "Not valid default theme file found: EXIT!",
                    () => MobileFramework.OnPlatform.PlatformHelper.Instance.KillApplication());
                return false;
            }
            DesignData = new DesignData();
            // The merged JSON is turned into typed data, and the raw tree is also kept in
            // LightThemeConfig.
            DesignData.LightTheme = themeLightJObject.ToObject<ThemeData>();
            // Set after ToObject, so any appearance value in the JSON is overwritten.
            DesignData.LightTheme.Apparence = Apparence.Light;
            DesignData.LightThemeConfig = themeLightJObject;

            // The copy constructor gives dark merges their own tree, so they do not change the
            // light tree kept in LightThemeConfig. Keys missing from the dark files keep their
            // merged light values.
            JObject themeDarkJObject = new JObject(themeLightJObject);
            // The dark file is optional. If it is absent, the dark theme equals the light one
            // apart from Apparence.
            Config.Support.ReadFile(Config.Project.Assembly, Config.Project.Namespace + "." + path + ".theme.dark.json", (file) =>
            {
                using (JsonTextReader reader = new JsonTextReader(file))
                {
                    var jss = (JObject)JToken.ReadFrom(reader);
                    themeDarkJObject.Merge(jss, new JsonMergeSettings
                    {
                        MergeArrayHandling = MergeArrayHandling.Merge
                    });
                }
            });
            JObject platformThemeDarkJObject = null;
            if (Config.Platform.Project != null)
            {
                // Uses the same idiom prefix as the light lookup, e.g.
                // "MyApp.Droid.Config.tablet-theme.dark.json".
                Config.Support.ReadFile(Config.Platform.Project.Assembly, Config.Platform.Project.Namespace + "." + path + "." + id + "theme.dark.json",
                    (file) =>
                    {
                        using (JsonTextReader reader = new JsonTextReader(file))
                        {
                            platformThemeDarkJObject = (JObject)JToken.ReadFrom(reader);
                            // Merge order is base light, platform light, base dark, platform dark,
                            // so the platform dark file wins on conflicts.
                            themeDarkJObject.Merge(platformThemeDarkJObject, new JsonMergeSettings
                            {
                                MergeArrayHandling = MergeArrayHandling.Merge
                            });
                        }
                    }
                );
            }
            // Both the typed object and the raw tree are stored, as for the light theme.
            DesignData.DarkTheme = themeDarkJObject.ToObject<ThemeData>();
            DesignData.DarkTheme.Apparence = Apparence.Dark;
            DesignData.DarkThemeConfig = themeDarkJObject;
            logger.Debug(() => "StaticDesign inizialization with success!");
            return true;
        }
        /// <summary>
        /// DesignData is null until Initialize reaches its assignment, so reading this or any
        /// property below earlier throws a NullReferenceException.
        /// </summary>
        public static ThemeData CurrentTheme => DesignData.CurrentThemeData;
        /// <summary>
        /// True only when the active apparence is Dark.
        /// </summary>
        public static bool UseDarkTheme => DesignData.ActiveTheme == Apparence.Dark;

        /// <summary>
        /// These expression-bodied properties are evaluated on every read, so they follow whichever
        /// theme is current instead of caching a value.
        /// </summary>
        public static Color TextColorFirst => CurrentTheme.App.ConvertedFirstTextColor;
        public static double TextFontSizeFirst => CurrentTheme.App.ConvertedFirstTextFontSize;
        public static FontAttributes TextFontAttributeFirst => CurrentTheme.App.ConvertedFirstTextFontAttribute;

        public static Color TextColorLabel => CurrentTheme.App.ConvertedLabelTextColor;
        public static double TextFontSizeLabel => CurrentTheme.App.ConvertedLabelTextFontSize;
        public static FontAttributes TextFontAttributeLabel => CurrentTheme.App.ConvertedLabelTextFontAttribute;

        public static Color TextColorError => CurrentTheme.App.ConvertedErrorTextColor;
        public static double TextFontSizeError => CurrentTheme.App.ConvertedErrorTextFontSize;
        public static FontAttributes TextFontAttributeError => CurrentTheme.App.ConvertedErrorTextFontAttribute;

        public static Color TextColorLink => CurrentTheme.App.ConvertedLinkTextColor;
        public static double TextFontSizeLink => CurrentTheme.App.ConvertedLinkTextFontSize;
        public static FontAttributes TextFontAttributeLink => CurrentTheme.App.ConvertedLinkTextFontAttribute;

        /// <summary>
        /// Placeholder and disabled colours come from the Entry section, not from App.
        /// </summary>
        public static Color TextColorPlaceholder => CurrentTheme.Entry.ConvertedPlaceholderTextColor;
        public static Color TextColorDisabled => CurrentTheme.Entry.ConvertedDisabledTextColor;

        public static Color MainMenuTextColor => CurrentTheme.App.MainMenu.ConvertedTextColor;
        public static double MainMenuTextFontSize => CurrentTheme.App.MainMenu.ConvertedFontSize;

        public static double TextFontSizeList => CurrentTheme.App.ConvertedListTextFontSize;
        public static Color LineColor => CurrentTheme.App.ConvertedLineColor;
        public static Color MainMenuIconColor => CurrentTheme.App.MainMenu.ConvertedIconColor;

        /// <summary>
        /// Action icon colours sit at the top level of the theme, not under App.
        /// </summary>
        public static Color ActionIconPDFColor => CurrentTheme.ConvertedActionIconPDFColor;
        public static Color ActionIconDefaultColor => CurrentTheme.ConvertedActionIconDefaultColor;
        public static Color ActionIconDangerColor => CurrentTheme.ConvertedActionIconDangerColor;
        public static Color ActionIconPrimaryColor => CurrentTheme.ConvertedActionIconPrimaryColor;
        public static Color ActionIconNeutralColor => CurrentTheme.ConvertedActionIconNeutralColor;
        public static Color ActionIconSuccessColor => CurrentTheme.ConvertedActionIconSuccessColor;
        public static Color ActionIconFakeColor => CurrentTheme.ConvertedActionIconFakeColor;

        public static Color AccentColor => CurrentTheme.App.ConvertedAccentColor;
        public static Color WindowsBackgroundColor => CurrentTheme.App.ConvertedWindowsBackgroundColor;

        public static Color PrimaryColor => CurrentTheme.App.ConvertedPrimaryColor;
        public static Color PrimaryTextColor => CurrentTheme.App.ConvertedPrimaryTextColor;

        public static Color PrimaryDisabledTextColor => CurrentTheme.App.ConvertedPrimaryDisabledTextColor;
        public static Color FlyoutMenuHeadBackgroundColor => CurrentTheme.App.FlyoutMenu.ConvertedHeadBackgroundColor;
        public static Color FlyoutMenuHeadTextColor => CurrentTheme.App.FlyoutMenu.ConvertedHeadTextColor;
        public static Color FlyoutMenuAvatarColor => CurrentTheme.App.FlyoutMenu.ConvertedAvatarColor;
        public static Color FlyoutMenuBackgroundColor => CurrentTheme.App.FlyoutMenu.ConvertedBackgroundColor;

        public static Color FlyoutMenuTextColor => CurrentTheme.App.FlyoutMenu.ConvertedTextColor;
        public static double FlyoutMenuTextFontSize => CurrentTheme.App.FlyoutMenu.ConvertedTextFontSize;

        public static Color FlyoutMenuIconColor => CurrentTheme.App.FlyoutMenu.ConvertedIconColor;
        public static double FlyoutMenuIconSize => CurrentTheme.App.FlyoutMenu.ConvertedIconSize;

        /// <summary>
        /// Single height request shared by entries, taken from the App section.
        /// </summary>
        public static double EntryHeigthRequest => CurrentTheme.App.ConvertedEntryHeigthRequest;

        public static Color SplashBackgroundColor => CurrentTheme.App.ConvertedSplashBackgroundColor;

        public static Color GridSeparatorColor => CurrentTheme.Grid.ConvertedSeparatorColor;

        /// <summary>
        /// Status colours, also read from the top level of the theme.
        /// </summary>
        public static Color PositiveColor => CurrentTheme.ConvertedPositiveColor;
        public static Color NegativeColor => CurrentTheme.ConvertedNegativeColor;
        public static Color WarningColor => CurrentTheme.ConvertedWarningColor;
        public static Color NeutralColor => CurrentTheme.ConvertedNeutralColor;

        public static ThemeDataEntry Entry => CurrentTheme.Entry;

        public static ThemeDataButton ButtonDefault => CurrentTheme.ButtonDefault;
        /// <summary>
        /// WorkaroundColor returns the first non-null value. This is the button's own text colour,
        /// then the standard default-size button text colour, then DeepPink when neither is set.
        /// </summary>
        public static Color ButtonDefaultTextColor =>
            Support.WorkaroundColor(
                    CurrentTheme.ButtonDefault.ConvertedTextColor,
                    CurrentTheme.ButtonSizeDefault.Standard.ConvertedTextColor,
                    Color.DeepPink
                );
        /// <summary>
        /// Same fallback chain as the default button text colour.
        /// </summary>
        public static ThemeDataButton ButtonDanger => CurrentTheme.ButtonDanger;
        public static Color ButtonDangerTextColor =>
            Support.WorkaroundColor(
                    CurrentTheme.ButtonDanger.ConvertedTextColor,
                    CurrentTheme.ButtonSizeDefault.Standard.ConvertedTextColor,
                    Color.DeepPink
                );
        /// <summary>
        /// Same fallback chain, ending in DeepPink.
        /// </summary>
        public static ThemeDataButton ButtonFake => CurrentTheme.ButtonFake;
        public static Color ButtonFakeTextColor =>
            Support.WorkaroundColor(
                    CurrentTheme.ButtonFake.ConvertedTextColor,
                    CurrentTheme.ButtonSizeDefault.Standard.ConvertedTextColor,
                    Color.DeepPink
                );
        /// <summary>
        /// Same fallback chain, ending in DeepPink.
        /// </summary>
        public static ThemeDataButton ButtonNeutral => CurrentTheme.ButtonNeutral;
        public static Color ButtonNeutralTextColor =>
            Support.WorkaroundColor(
                    CurrentTheme.ButtonNeutral.ConvertedTextColor,
                    CurrentTheme.ButtonSizeDefault.Standard.ConvertedTextColor,
                    Color.DeepPink
                );
        /// <summary>
        /// Same fallback chain, ending in DeepPink.
        /// </summary>
        public static ThemeDataButton ButtonPrimary => CurrentTheme.ButtonPrimary;
        public static Color ButtonPrimaryTextColor =>
            Support.WorkaroundColor(
                    CurrentTheme.ButtonPrimary.ConvertedTextColor,
                    CurrentTheme.ButtonSizeDefault.Standard.ConvertedTextColor,
                    Color.DeepPink
                );
        /// <summary>
        /// Same fallback chain, ending in DeepPink.
        /// </summary>
        public static ThemeDataButton ButtonSuccess => CurrentTheme.ButtonSuccess;
        public static Color ButtonSuccessTextColor =>
            Support.WorkaroundColor(
                CurrentTheme.ButtonSuccess.ConvertedTextColor,
                CurrentTheme.ButtonSizeDefault.Standard.ConvertedTextColor,
                Color.DeepPink
             );
        #endregion

    }

    /// <summary>
    /// Holds the platform-specific designer. It can only be created inside this assembly, as
    /// Designer.OnPlatform does.
    /// </summary>
    public class DesignerPlatform
    {
        /// <summary>
        /// Cached result of the DependencyService lookup.
        /// </summary>
        private IDesignerPlatform _staticDesignerPlatform;
        internal DesignerPlatform() { }
        public IDesignerPlatform Designer
        {
            get
            {
                // A null result is not cached, so the lookup is tried again on each read until an
                // implementation is registered.
                if (_staticDesignerPlatform == null)
                {
                    _staticDesignerPlatform = DependencyService.Get<IDesignerPlatform>();

                }
                return _staticDesignerPlatform;
            }
        }

        /// <summary>
        /// Forwards completion to the platform designer, resolving it first if it has not been
        /// resolved yet.
        /// </summary>
        public void InizializeComplete()
        {
            Designer.CompleteAction();
        }
    }
}
