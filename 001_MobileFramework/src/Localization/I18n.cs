/*
 * Looks up localized text through one shared TranslateExtension and tracks which localization
 * coordinate, a resource base name plus its assembly, is active. The Translate helpers create the
 * shared extension lazily and hand the key to its GetText. Coordinates are cached in the
 * extension's LocalizationCoordinateDictionary, so repeated loads for one type reuse one
 * ResourceManager. The user's chosen culture is saved in Xamarin.Essentials Preferences and
 * restored by LoadUserLocale.
 */
using MobileFramework.Log;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Essentials;

namespace MobileFramework.Localization
{
    public class I18n : TranslateExtension
    {
        /// <summary>
        /// Each Translate helper creates this on its first call; the coordinate and locale methods
        /// below use TranslateExtension without creating it.
        /// </summary>
        private static TranslateExtension TranslateExtension;

        private const string PREFERENCES_USER_CULTURE = "USER_CULTURE";
        public static string Translate(string key, ILocalizationCoordinate localizationCoordinate)
        {
            if (TranslateExtension == null)
                TranslateExtension = new TranslateExtension();

            return TranslateExtension.GetText(key, true, localizationCoordinate);
        }

        public static string Translate(string key, Type type)
        {
            if (TranslateExtension == null)
                TranslateExtension = new TranslateExtension();

            // Builds a new coordinate, and so a new ResourceManager, on every call, unlike
            // LoadLocalizationCoordinate, which caches them.
            return TranslateExtension.GetText(key, true, new LocalizationCoordinate(type));
        }

        public static string Translate(string key)
        {
            if (TranslateExtension == null)
                TranslateExtension = new TranslateExtension();

            return TranslateExtension.GetText(key, true, null);
        }

        public static string TranslateWithDefault(string key, string defaultValue)
        {
            if (TranslateExtension == null)
                TranslateExtension = new TranslateExtension();

            // Passes false and substitutes defaultValue only when GetText returns null; an empty
            // string is returned as is.
            return TranslateExtension.GetText(key, false, null) ?? defaultValue;
        }

        public static string TranslateFormat(string key, params object[] param)
        {
            if (TranslateExtension == null)
                TranslateExtension = new TranslateExtension();

            // The translated text is the format string; placeholders such as {0} are filled from
            // param in order.
            return string.Format(TranslateExtension.GetText(key, true, null), param);
        }

        public static string TranslateWithAppName(string key)
        {
            if (TranslateExtension == null)
                TranslateExtension = new TranslateExtension();

            // Looks for an app-specific override first: with app name "Shop" and key "TITLE" it
            // tries "Shop.TITLE", and only when that comes back null, empty or whitespace does it
            // fall back to the plain key.
            var _text = TranslateExtension.GetText(AppInfo.Name + "." + key, false, null);
            if (string.IsNullOrWhiteSpace(_text))
                return TranslateExtension.GetText(key, true, null);
            return _text;
        }

        public static ILocalizationCoordinate LoadLocalizationCoordinate(Type type)
        {
            return LoadLocalizationCoordinate(type, null, true);
        }

        /// <summary>
        /// The history key is the type's full name and the assembly's simple name, the coordinate's
        /// UniqueId, so each type keeps its own coordinate. A null type clears the active
        /// coordinate and returns null.
        /// </summary>
        public static ILocalizationCoordinate LoadLocalizationCoordinate(Type type, Assembly resourceAssembly = null, bool useHistory = true)
        {
            if (type == null)
            {
                TranslateExtension.LocalLocalizationCoordinate = null;
                return null;
            }

            if (resourceAssembly == null)
                resourceAssembly = type.GetTypeInfo().Assembly;

            // With useHistory false, a new coordinate becomes active but is never stored in the
            // dictionary.
            if (useHistory)
            {
                // Example key "MyApp.Pages.Home, MyApp"; because it matches UniqueId, coordinates
                // stored by UpdateLocalLocalizationCoordinateOnAppearing are reused here, and the
                // reverse.
                var _key = type.FullName + ", " + resourceAssembly.GetName().Name;
                if (TranslateExtension.LocalizationCoordinateDictionary.ContainsKey(_key))
                    TranslateExtension.LocalLocalizationCoordinate = TranslateExtension.LocalizationCoordinateDictionary[_key];
                else
                {
                    // First load for this key: the coordinate is cached so later loads of this
                    // type reuse its ResourceManager.
                    var _localizationCoordinate = new LocalizationCoordinate(type, resourceAssembly);
                    TranslateExtension.LocalizationCoordinateDictionary.Add(_key, _localizationCoordinate);
                    TranslateExtension.LocalLocalizationCoordinate = _localizationCoordinate;
                  
                }
            }
            else
                TranslateExtension.LocalLocalizationCoordinate = new LocalizationCoordinate(type, resourceAssembly);

            return TranslateExtension.LocalLocalizationCoordinate;
        }

        public static void UpdateLocalLocalizationCoordinate(Type type, bool useHistory = true)
        {
            LoadLocalizationCoordinate(type, null, useHistory);
            // Logs the coordinate's runtime type name, not its resource id. The message reaches
            // the log service only when Config.IsDebug is set.
            Logger.Instance.Debug(() => { return "Changed local localization coordinate to {" + TranslateExtension.LocalLocalizationCoordinate?.GetType().FullName + "}"; });
        }

        public static void UpdateLocalLocalizationCoordinateOnAppearing(ILocalizationCoordinate value, bool useHistory = true)
        {
            if (value == null)
            {
                TranslateExtension.LocalLocalizationCoordinate = null;
                return;
            }

            if (useHistory)
            {
                // Only the first coordinate seen for a UniqueId is stored; a later one with the
                // same id becomes active but does not replace the cached entry.
                var _key = value.UniqueId;
                if (!TranslateExtension.LocalizationCoordinateDictionary.ContainsKey(_key))
                    TranslateExtension.LocalizationCoordinateDictionary.Add(_key, value);
            }

            TranslateExtension.LocalLocalizationCoordinate = value;
        }

        internal static void LoadUserLocale()
        {
            // Restores the culture saved by SetUserLocale; nothing happens when no name is stored
            // or it is blank, and CultureInfo's constructor can throw for an unknown name.
            var _ci = Preferences.Get(PREFERENCES_USER_CULTURE, null);
            if(!string.IsNullOrWhiteSpace(_ci))
                SetUserLocale(new CultureInfo(_ci));
        }

        public static void SetUserLocale(CultureInfo ci)
        {
            // Null resets the culture and deletes the saved name; the reset is logged at error
            // level.
            TranslateExtension.UserCulture = ci;

            if(ci != null)
            {
                Logger.Instance.Info(() => { return "Localization setup, set USER locale to '" + ci.Name + "'"; });
                Preferences.Set(PREFERENCES_USER_CULTURE, ci.Name);
            }
            else
            {
                Logger.Instance.Error(() => { return "Localization setup, reset USER locale"; });
                Preferences.Remove(PREFERENCES_USER_CULTURE);
            }
        }
    }

    /// <summary>
    /// UniqueId is the resource id and the assembly's simple name, so coordinates from one
    /// assembly keep their own history keys.
    /// </summary>
    public class LocalizationCoordinate : ILocalizationCoordinate
    {
        /// <summary>
        /// The assembly must be non-null here, since UniqueId reads its name; the ResourceManager
        /// looks up resources under ResourceId as base name in that assembly.
        /// </summary>
        public LocalizationCoordinate(string resourceId, Assembly resourceAssembly)
        {
            ResourceId = resourceId;
            ResourceAssembly = resourceAssembly;
            ResourceManager = new ResourceManager(ResourceId, resourceAssembly);
            UniqueId = ResourceId + ", " + ResourceAssembly.GetName().Name;
        }

        public LocalizationCoordinate(Type type, Assembly resourceAssembly = null)
        {
            ResourceId = type.FullName;
            ResourceAssembly = resourceAssembly ?? type.GetTypeInfo().Assembly;
            ResourceManager = new ResourceManager(ResourceId, ResourceAssembly);
            UniqueId = ResourceId + ", " + ResourceAssembly.GetName().Name;
        }

        public string ResourceId { get; private set; }

        public ResourceManager ResourceManager { get; private set; }

        public Assembly ResourceAssembly { get; private set; }

        public string UniqueId { get; private set; }

        public override string ToString()
        {
            return "Id: " + ResourceId + ", Assembly: " + ResourceAssembly.FullName;
        }
    }

    public class Localizer
    {
        /// <summary>
        /// Lazy's default mode builds the shared instance once, on first Instance access, even
        /// under concurrent calls; the public constructor still allows separate instances.
        /// </summary>
        private static readonly Lazy<Localizer> lazy = new Lazy<Localizer>(() => new Localizer());

        public static Localizer Instance => lazy.Value;

        public Localizer()
        {
        }
    }
}
