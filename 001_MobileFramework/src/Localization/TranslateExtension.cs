/*
 * XAML markup extension that turns its Text key into a localized string. GetText tries sources in
 * a fixed order: an explicitly passed coordinate, then Local, App and Global, then the dictionary
 * entries, and finally the framework's default resources. It stops at the first non-null result.
 * The culture is UserCulture when set, otherwise Culture. Culture is filled from the platform
 * localizer by the first instance built, unless SetLocale set it earlier. Missing keys are logged
 * and come back as a bracketed placeholder, or null when formatError is false.
 */
using MobileFramework.Configuration;
using MobileFramework.Localization;
using MobileFramework.Log;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Resources;

namespace MobileFramework.Localization
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {

        /// <summary>
        /// Static coordinates shared by every instance; GetText consults Local, then App, then
        /// Global, each only while no value has been found.
        /// </summary>
        public static ILocalizationCoordinate GlobalLocalizationCoordinate { get; set; }
        public static ILocalizationCoordinate AppLocalizationCoordinate { get; set; }
        public static ILocalizationCoordinate LocalLocalizationCoordinate { get; set; }

        /// <summary>
        /// Extra coordinates searched after Global in dictionary enumeration order, stopping at the
        /// first that returns a string.
        /// </summary>
        public static Dictionary<string, ILocalizationCoordinate> LocalizationCoordinateDictionary { get; set; } = new Dictionary<string, ILocalizationCoordinate>();

        /// <summary>
        /// When set, takes precedence over Culture for every lookup.
        /// </summary>
        public static CultureInfo UserCulture { get; internal set; }
        public static CultureInfo Culture { get; private set; }

        /// <summary>
        /// Setta la Culture da usare
        /// </summary>
        /// <param name="ci"></param>
        public static void SetLocale(CultureInfo ci)
        {
            Logger.Instance.Info(() => $"Localization setup, set locale to '{ci.Name}'");
            Culture = ci;
        }

        /// <summary>
        /// Contructor
        /// </summary>
        public TranslateExtension()
        {
            // Only the first instance sets Culture, so a value already set by SetLocale is kept
            // and later instances reuse the same culture.
            if (Culture == null)
            {
                Culture = Config.Support.Localizer().GetCurrentCultureInfo();
                Logger.Instance.Warn(() => $"Localization setup (first call); local culture is '{Culture.Name}'");
            }
        }

        /// <summary>
        /// Provide Value...
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // XAML receives the translated Text with error formatting on, so a missing key shows
            // as a placeholder rather than null.
            return GetText(Text);
        }

        /// <summary>
        /// Text setter/getter
        /// </summary>
        public string Text { get; set; }


        #region Internal


        /// <summary>
        /// Returns the first non-null string for key; formatError false makes missing keys and
        /// lookup errors return null instead of a placeholder.
        /// </summary>
        internal string GetText(string key, bool formatError = true, ILocalizationCoordinate localization = null)
        {
            // A null key yields an empty string without any lookup or logging.
            if (key == null)
                return "";

            var culture = UserCulture ?? Culture;

            // make an attempt to use provided resource file
            try
            {
                string value = null;
                if (localization != null)
                {
                    value = localization.ResourceManager.GetString(key, culture);
                }

                if (value == null && LocalLocalizationCoordinate != null)
                {
                    // Errors from the local coordinate are swallowed so the search continues;
                    // errors from App or Global go to the outer catch instead.
                    try
                    {
                        value = LocalLocalizationCoordinate.ResourceManager.GetString(key, culture);
                    }
                    catch (Exception)
                    { }
                }

                if (value == null && AppLocalizationCoordinate != null)
                    value = AppLocalizationCoordinate.ResourceManager.GetString(key, culture);

                if (value == null && GlobalLocalizationCoordinate != null)
                    value = GlobalLocalizationCoordinate.ResourceManager.GetString(key, culture);

                if (value == null && LocalizationCoordinateDictionary.Any())
                {
                    foreach (ILocalizationCoordinate iLocalizationCoordinate in LocalizationCoordinateDictionary.Values)
                    {
                        // An exception here ends the whole lookup with an error result instead of
                        // moving on to the next dictionary entry.
                        try
                        {
                            value = iLocalizationCoordinate.ResourceManager.GetString(key, culture);
                            if (value!=null)
                                break;
                        }
                        catch (Exception ex)
                        {
                            Logger.Instance.Error(() => $"{iLocalizationCoordinate.UniqueId}\nResourceManager.GetString('{key}','{culture.Name}')", ex, false);
                            return formatError ? $"Error[{key}:{culture.Name}]" : null;
                        }
                    }
                }

                // default resource
                if (value == null)
                {
                    // Last fallback is the framework's Resources.Localization, loaded on demand;
                    // this reassigns the localization argument only within this call.
                    localization = I18n.LoadLocalizationCoordinate(typeof(Resources.Localization));
                    if (localization!=null)
                        value = localization.ResourceManager.GetString(key, culture);
                }

                if (value == null)
                {
                    // Collects the searched ResourceIds for the log message, giving 'A', 'B' when
                    // Local is A and App is B.
                    string txt = "";
                    if (LocalLocalizationCoordinate != null)
                        txt += $"{(txt.Length>0?", ":"")}'{LocalLocalizationCoordinate.ResourceId}'";
                    if (AppLocalizationCoordinate != null)
                        txt += $"{(txt.Length > 0 ? ", " : "")}'{AppLocalizationCoordinate.ResourceId}'";
                    if (GlobalLocalizationCoordinate != null)
                        txt += $"{(txt.Length > 0 ? ", " : "")}'{GlobalLocalizationCoordinate.ResourceId}'";

                    Logger.Instance.Error(() => $"Key '{key}' was not found in resources {txt} for culture '{culture.Name}'.", false);
                    // With formatError, the key Save in culture it-IT comes back as [Save:it-IT].
                    if (formatError)
                        value = $"[{key}:{culture.Name}]";
                }

                return value;
            }
            catch (Exception ex)
            {
                // Any other lookup failure is logged and reported as Error[key:culture], or as
                // null when formatError is false.
                Logger.Instance.Error(() => $"ResourceManager.GetString('{key}','{culture.Name}')", ex, false);
                return formatError ? $"Error[{key}:{culture.Name}]" : null;
            }
        }
        #endregion
    }
}
