using System;

namespace MobileFramework.Localization
{
    /// <summary>
    /// A platform culture string split in its parts: "pt-BR" (or "pt_BR") gives the language "pt".
    /// </summary>
    public class PlatformCulture
    {
        public PlatformCulture(string platformCultureString)
        {
            if (string.IsNullOrEmpty(platformCultureString))
            {
                throw new ArgumentException("Expected culture identifier", nameof(platformCultureString));
            }
            LanguageCode = platformCultureString.Replace("_", "-").Split('-')[0];
        }

        public string LanguageCode { get; private set; }
    }
}
