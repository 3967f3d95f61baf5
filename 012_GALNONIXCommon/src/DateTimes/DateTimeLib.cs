using System;
using System.Globalization;

namespace GALNONIX.Common.DateTimes
{
    public static class DateTimeLib
    {
        /// <summary>
        /// ADIF date "yyyyMMdd"; a separator goes between year, month and day.
        /// </summary>
        public static string AdifDate(DateTime dateTime, string separator = "")
        {
            return dateTime.ToString("yyyy'" + separator + "'MM'" + separator + "'dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// ADIF time "HHmmss"; a separator goes between hours, minutes and seconds.
        /// </summary>
        public static string AdifTime(DateTime dateTime, string separator = "")
        {
            return dateTime.ToString("HH'" + separator + "'mm'" + separator + "'ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "yyyyMMdd" to "yyyy-MM-dd"; other text comes back unchanged.
        /// </summary>
        public static string FormatAdifDate(string adifDate)
        {
            return adifDate != null && adifDate.Length == 8
                ? adifDate.Substring(0, 4) + "-" + adifDate.Substring(4, 2) + "-" + adifDate.Substring(6, 2)
                : adifDate;
        }

        /// <summary>
        /// "HHmmss" to "HH:mm:ss" ("HHmm" to "HH:mm"); other text comes back unchanged.
        /// </summary>
        public static string FormatAdifTime(string adifTime)
        {
            if (adifTime == null || (adifTime.Length != 6 && adifTime.Length != 4)) return adifTime;
            string time = adifTime.Substring(0, 2) + ":" + adifTime.Substring(2, 2);
            return adifTime.Length == 6 ? time + ":" + adifTime.Substring(4, 2) : time;
        }

        public static string UtcNowTime(string format)
        {
            return DateTime.UtcNow.ToString(format, CultureInfo.InvariantCulture);
        }

        public static string UtcNowDateTime(string format = "yyyy-MM-dd HH:mm:ss")
        {
            return DateTime.UtcNow.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The time in UTC as "yyyy-MM-dd HH:mm:ss" (a Local time is converted first).
        /// </summary>
        public static string UtcDateAndTime(this DateTime dateTime)
        {
            DateTime utc = dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : dateTime;
            return utc.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string ToReadableString(TimeSpan span, bool abbreviate)
        {
            return span.ToReadableString(abbreviate);
        }
    }
}
