using System;
using System.Globalization;

namespace MobileFramework.Utility
{
    public static class FormatHelper
    {
        /// <summary>
        /// Reads a number typed with either '.' or ',' as decimal separator, whatever the device
        /// culture, rounded to the given decimals (a negative count keeps them all). Text that is
        /// no number gives null.
        /// </summary>
        public static decimal? ConvertInvariant(string value, int decimals)
        {
            if (!decimal.TryParse(value?.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
            {
                return null;
            }
            return decimals >= 0 ? Math.Round(result, decimals) : result;
        }
    }
}
