using System;

namespace GALNONIX.Common.DateTimes
{
    /// <summary>
    /// Unix time in whole seconds, always in UTC. Day bounds are inclusive: a day runs from its
    /// 00:00:00 to its 23:59:59 (for SQL BETWEEN).
    /// </summary>
    public static class UnixTimeLib
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
        private const long SecondsPerDay = 86400;

        /// <summary>
        /// The UTC date and time of the seconds (Kind Unspecified; see SetDateTimeKind).
        /// </summary>
        public static DateTime UnixDateTime(long seconds)
        {
            return Epoch.AddSeconds(seconds);
        }

        /// <summary>
        /// A Local time is converted to UTC first; Utc and Unspecified times are taken as UTC.
        /// </summary>
        public static long UnixSeconds(this DateTime dateTime)
        {
            DateTime utc = dateTime.Kind == DateTimeKind.Local ? dateTime.ToUniversalTime() : dateTime;
            return (long)Math.Floor((utc - Epoch).TotalSeconds);
        }

        public static DateTime SetDateTimeKind(this DateTime dateTime, DateTimeKind kind)
        {
            return DateTime.SpecifyKind(dateTime, kind);
        }

        public static long NowUtcUnixSeconds()
        {
            return UnixSeconds(DateTime.UtcNow);
        }

        public static long StartOfTodayUtcUnixSeconds()
        {
            return UnixSeconds(DateTime.UtcNow.Date);
        }

        public static long EndOfTodayUtcUnixSeconds()
        {
            return StartOfTodayUtcUnixSeconds() + SecondsPerDay - 1;
        }

        public static long StartOfPrevousDayUtcUnixSeconds()
        {
            return StartOfTodayUtcUnixSeconds() - SecondsPerDay;
        }

        public static long EndOfPrevousDayUtcUnixSeconds()
        {
            return StartOfTodayUtcUnixSeconds() - 1;
        }
    }
}
