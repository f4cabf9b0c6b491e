using System;
using System.Globalization;

namespace MobileFramework.Utility
{
    /// <summary>
    /// Dates in the framework convention, the same form HttpRestRequest sends when
    /// App.UseDatetimeFrameworkConvention is set: "2021-03-04T09:05:00", no zone, no fraction.
    /// </summary>
    public static class DateTimeExtension
    {
        private const string FRAMEWORK_FORMAT = "yyyy'-'MM'-'dd'T'HH':'mm':'ss";

        /// <summary>
        /// Null gives null; the date is written as it is, without a zone conversion.
        /// </summary>
        public static string ToStringQuareRaFramework(this DateTime? value)
        {
            return value?.ToString(FRAMEWORK_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Null gives null; the UTC value is written.
        /// </summary>
        public static string ToStringResDataFramework(this DateTimeUTC value)
        {
            return value?.Value.ToString(FRAMEWORK_FORMAT, CultureInfo.InvariantCulture);
        }
    }
}
