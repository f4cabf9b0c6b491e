using System;
using System.Globalization;

namespace MobileFramework.Utility
{
    /// <summary>
    /// A moment held in UTC. A class, so null stands for "no date". Its text form is the ISO 8601
    /// round-trip form ("2021-03-04T09:05:00.0000000Z"), which Parse and DateTime.Parse read back.
    /// </summary>
    public class DateTimeUTC
    {
        /// <summary>
        /// A local (or unspecified) date is converted to UTC; a UTC date is kept as it is.
        /// </summary>
        public DateTimeUTC(DateTime dateTime)
        {
            Value = dateTime.ToUniversalTime();
        }

        /// <summary>
        /// The moment, with Kind Utc.
        /// </summary>
        public DateTime Value { get; private set; }

        public static DateTimeUTC Now => new DateTimeUTC(DateTime.UtcNow);

        /// <summary>
        /// Text without a zone is taken as UTC; text with a zone or offset is converted to UTC.
        /// </summary>
        public static DateTimeUTC Parse(string value)
        {
            return new DateTimeUTC(DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal));
        }

        /// <summary>
        /// ISO 8601 in UTC with milliseconds, e.g. "2021-03-04T09:05:00.127Z"; null gives null. A
        /// date read back from the database (Kind unspecified) is taken as UTC, as entities store it.
        /// </summary>
        public static string ToStringISO8601(DateTime? dateTime)
        {
            if (dateTime == null)
            {
                return null;
            }
            var value = dateTime.Value.Kind == DateTimeKind.Local ? dateTime.Value.ToUniversalTime() : dateTime.Value;
            return value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'", CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return Value.ToString("o", CultureInfo.InvariantCulture);
        }
    }
}
