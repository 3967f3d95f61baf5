/*
 * Extension methods that turn possibly empty or malformed strings into numbers without throwing,
 * plus a zero-as-blank formatter, a bit rotation and a latitude/longitude pair. The one-argument
 * parsers fall back to 0, and the overloads with defaultValue fall back to that value. IntToString
 * and LongToString reverse the convention, so a zero round-trips through an empty field.
 */
using System;
using System.Linq;
using System.Globalization;

namespace GALNONIX.Common
{
    public static class NumberLib
    {
        public static int ParseIntSafe(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            int result;
            // TryParse sets result to 0 when it fails, so "abc" or an out-of-range "99999999999"
            // yields 0 here; parsing uses the current culture.
            int.TryParse(value, out result);

            return result;
        }

        public static int ParseIntSafe(this string value, int defaultValue)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            int result;
            return int.TryParse(value, out result) ? result : defaultValue;
        }

        public static long ParseLongSafe(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            long result;
            long.TryParse(value, out result);

            return result;
        }

        public static long ParseLongSafe(this string value, long defaultValue)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            long result;
            return long.TryParse(value, out result) ? result : defaultValue;
        }

        public static double ParseDoubleSafe(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            double result;
            // Unlike the integer parsers, doubles use the invariant culture with NumberStyles.Any,
            // so "1,234.5" parses as 1234.5 whatever the user's locale.
            double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result);

            return result;
        }

        public static double ParseDoubleSafe(this string value, double defaultValue)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            double result;
            return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static string IntToString(int value, string format = "")
        {
            return value == 0 ? String.Empty : value.ToString(format);
        }

        public static string LongToString(long value, string format = "")
        {
            return value == 0 ? String.Empty : value.ToString(format);
        }

        public static int RotateLeft(int value, int nBits)
        {
            // Worked example: RotateLeft(unchecked((int)0x80000001), 1) shifts left to 0x00000002,
            // and the unsigned right shift moves the top bit down to 0x00000001, giving 3. With
            // nBits 0 the right shift count is 32, which C# masks to 0, so the value comes back
            // unchanged.
            nBits = nBits % 32;

            return (value << nBits) | (int)((uint)value >> (32 - nBits));
        }
    }


    public struct LatLon : IComparable
    {
        public double Lat;
        public double Lon;
        public string Latitude;
        public string Longitude;

        public override string ToString()
        {
            return Lat.ToString("#.###") + (Lat >= 0 ? "N" : "S") +
                   " " + 
                   Lon.ToString("#.###") + (Lon >= 0 ? "E" : "W");
        }

        public int CompareTo(object to)
        {
            // Acts as an equality test, not an ordering: it returns 0 only when to is a LatLon
            // with the same Lat and Lon, otherwise -1, and never 1.
            return !(to is LatLon) || Lat != ((LatLon)to).Lat || Lon != ((LatLon)to).Lon ? -1 : 0;
        }
    }

}
