using System;
using System.Collections.Generic;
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

        /// <summary>
        /// Days, hours, minutes and seconds, leaving out zero parts: "1 day, 2 hours, 5 seconds",
        /// or abbreviated "1d 2h 5s". A zero span gives "0 seconds" ("0s"); the sign is dropped.
        /// </summary>
        public static string ToReadableString(TimeSpan span, bool abbreviate)
        {
            span = span.Duration();
            var parts = new List<string>();
            Add(parts, span.Days, "day", "d", abbreviate);
            Add(parts, span.Hours, "hour", "h", abbreviate);
            Add(parts, span.Minutes, "minute", "m", abbreviate);
            Add(parts, span.Seconds, "second", "s", abbreviate);
            if (parts.Count == 0) return abbreviate ? "0s" : "0 seconds";
            return string.Join(abbreviate ? " " : ", ", parts);
        }

        private static void Add(List<string> parts, int value, string name, string shortName, bool abbreviate)
        {
            if (value == 0) return;
            parts.Add(abbreviate ? value + shortName : value + " " + name + (value == 1 ? string.Empty : "s"));
        }
    }
}
