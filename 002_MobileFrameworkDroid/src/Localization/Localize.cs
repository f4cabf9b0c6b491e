using System.Globalization;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Icu.Text;
using AndroidX.Core.App;
using Java.Lang;
using MobileFramework.Localization;
using MobileFramework.Log;
using Plugin.CurrentActivity;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileFramework.Droid.Localization
{
    /// <summary>
    /// Imposta la culture globale nel thread corrente
    /// </summary>
    public class Localize : ILocalize
    {
        public Localize()
        {
        }

        /// <summary>
        /// Imposta la lingua tramite platform specific e in ambiente .net tramite imposataione di tread globali
        /// </summary>
        /// <param name="ci"></param>
        public void SetLocale(CultureInfo ci)
        {
            // Only the calling thread's culture is changed; other threads keep their own.
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Legge il .Net CurrentCulture
        /// </summary>
        /// <returns></returns>
        public CultureInfo GetCurrentCultureInfo()
        {
            // The "en" default is overwritten right away; English is really used only by the last
            // catch below.
            var netLanguage = "en";

            Java.Util.Locale androidLocale = Java.Util.Locale.Default;
            // Android locales use underscores (pt_BR) and .NET cultures use hyphens, so the string
            // is converted first.
            netLanguage = AndroidToDotnetLanguage(androidLocale.ToString().Replace("_", "-")); // turns pt_BR into pt-BR

            CultureInfo ci = null;

            try
            {
                ci = new CultureInfo(netLanguage);
            }
            catch (CultureNotFoundException ex1)
            {
                try
                {
                    // The fallback keeps only the language part, e.g. "xx-YY" fails and "xx" is
                    // tried.
                    var fallback = ToDotnetFallbackLanguage(new PlatformCulture(netLanguage));
                    Logger.Instance?.Debug(() => $"{netLanguage} failed, trying {fallback} ({ex1.Message})");
                    ci = new CultureInfo(fallback);
                }
                catch (CultureNotFoundException ex2)
                {
                    Logger.Instance?.Error(() => $"{netLanguage} couldn't be set, using 'en' ({ex2.Message})");
                    // Stick with culture en if there is an error
                    ci = new CultureInfo("en");
                }
            }
            return ci;
        }

        // Ripulisce eventuali sporcizie
        string AndroidToDotnetLanguage(string androidLanguage)
        {
            Logger.Instance?.Debug(() => $"Android Language:{androidLanguage}");

            var netLanguage = androidLanguage;
            //certain languages need to be converted to CultureInfo equivalent
            switch (androidLanguage)
            {
                // Only these exact full locale strings are mapped; any other value passes through
                // unchanged.
                case "ms-BN":   // "Malaysian (Brunei)" not supported .NET culture
                case "ms-MY":   // "Malaysian (Malaysia)" not supported .NET culture
                case "ms-SG":   // "Malaysian (Singapore)" not supported .NET culture
                    netLanguage = "ms"; // closest supported
                    break;
                case "in-ID":  // "Indonesian (Indonesia)" has different code in.NET
                    netLanguage = "id-ID"; // correct code for .NET
                    break;
                case "gsw-CH":  // "Schwiizertürch (Swiss German)" not supported .NET culture
                    netLanguage = "de-CH"; // closest supported
                    break;
                    // add more application-specific cases here (if required)
                    // ONLY use cultures that have been tested and known to work
            }

            Logger.Instance?.Debug(() => $".NET Language/Locale:{netLanguage}");

            return netLanguage;
        }

        /// <summary>
        /// Ripulisce eventuali sporcizie
        /// </summary>
        /// <param name="platCulture"></param>
        /// <returns></returns>
        private string ToDotnetFallbackLanguage(PlatformCulture platCulture)
        {
            Logger.Instance?.Debug(() => $".NET Fallback Language:{platCulture.LanguageCode}");

            var netLanguage = platCulture.LanguageCode; // use the first part of the identifier (two chars, usually);
            // Swiss German has no .NET culture, so its bare language code is mapped to de-CH here
            // too.
            if (platCulture.LanguageCode == "gsw")
            {
                netLanguage = "de-CH";  // equivalent to German (Switzerland) for this app
            }
            // add more application-specific cases here (if required)
            // ONLY use cultures that have been tested and known to work

            Logger.Instance?.Debug(() => $".NET Fallback Language/Locale:{netLanguage} (application-specific)");

            return netLanguage;
        }
    }
}
