using System;
using System.Collections.Generic;

namespace GALNONIX.Common.DateTimes
{
    public static class TimeSpans
    {
        /// <summary>
        /// Days, hours, minutes and seconds, leaving out zero parts: "1 day, 2 hours, 5 seconds",
        /// or abbreviated "1d 2h 5s". A zero span gives "0 seconds" ("0s"); the sign is dropped.
        /// </summary>
        public static string ToReadableString(this TimeSpan span, bool abbreviate)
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
