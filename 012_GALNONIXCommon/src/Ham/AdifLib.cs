using System.Globalization;
using System.Linq;

namespace GALNONIX.Common.Ham
{
    public static class AdifLib
    {
        /// <summary>
        /// The value of one field in ADIF text, e.g. field "CALL" in "&lt;CALL:5&gt;K1ABC" gives
        /// "K1ABC". The tag name is matched ignoring case, a type after the length
        /// ("&lt;QSO_DATE:8:D&gt;") is skipped, a length past the end takes what is there, and a
        /// missing field gives an empty string.
        /// </summary>
        public static string AdiGetField(string field, string record)
        {
            var tag = "<" + field + ":";
            var start = record.IndexOf(tag, System.StringComparison.OrdinalIgnoreCase);
            var close = start < 0 ? -1 : record.IndexOf('>', start + tag.Length);
            if (close < 0)
                return string.Empty;
            var spec = record.Substring(start + tag.Length, close - start - tag.Length).Split(':');
            if (!int.TryParse(spec[0], out var length) || length <= 0)
                return string.Empty;
            return record.Substring(close + 1, System.Math.Min(length, record.Length - close - 1));
        }

        /// <summary>
        /// One ADIF field, "&lt;NAME:len&gt;value", followed by a space unless spaceAfter is false.
        /// An empty or null value gives an empty string, so the field is left out.
        /// </summary>
        public static string AdiEncodeField(string field, string value, bool spaceAfter = true)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            return "<" + field + ":" + value.Length + ">" + value + (spaceAfter ? " " : string.Empty);
        }

        public static string AdiEncodeField(string field, int value, bool spaceAfter = true)
        {
            return AdiEncodeField(field, value.ToString(CultureInfo.InvariantCulture), spaceAfter);
        }

        /// <summary>
        /// Keeps only the digits and decimal point of a power value, e.g. "100W" becomes "100".
        /// </summary>
        public static string TXPowerNoCharacters(string txPower)
        {
            return txPower == null ? string.Empty : new string(txPower.Where(c => char.IsDigit(c) || c == '.').ToArray());
        }
    }
}
