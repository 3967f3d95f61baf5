using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace GALNONIX.Common.Strings
{
    /// <summary>
    /// String helpers, callable as StringLib.X(s, ...) or as extensions s.X(...).
    /// Left/Right/Mid never throw on short strings: they return what there is (Mid's start is
    /// zero-based).
    /// </summary>
    public static class StringLib
    {
        private static readonly Regex Base64Pattern = new Regex(@"^[A-Za-z0-9+/]*={0,2}$", RegexOptions.Compiled);

        public static string Repeat(string text, int count)
        {
            return count <= 0 ? string.Empty : string.Concat(Enumerable.Repeat(text, count));
        }

        public static string Repeat(char character, int count)
        {
            return count <= 0 ? string.Empty : new string(character, count);
        }

        public static string Left(this string text, int length)
        {
            if (string.IsNullOrEmpty(text) || length <= 0) return string.Empty;
            return length >= text.Length ? text : text.Substring(0, length);
        }

        public static string Right(this string text, int length)
        {
            if (string.IsNullOrEmpty(text) || length <= 0) return string.Empty;
            return length >= text.Length ? text : text.Substring(text.Length - length);
        }

        public static string Mid(this string text, int start, int length)
        {
            if (string.IsNullOrEmpty(text) || start < 0 || start >= text.Length || length <= 0) return string.Empty;
            return text.Substring(start, Math.Min(length, text.Length - start));
        }

        /// <summary>
        /// Removes one trailing occurrence of value, if the text ends with it.
        /// </summary>
        public static string TrimEndString(this string text, string value)
        {
            return !string.IsNullOrEmpty(value) && text.EndsWith(value, StringComparison.Ordinal)
                ? text.Substring(0, text.Length - value.Length)
                : text;
        }

        public static bool RegexMatch(this string text, string pattern, RegexOptions options)
        {
            return text != null && Regex.IsMatch(text, pattern, options);
        }

        public static string ReplaceCaseInsensitive(this string text, string oldValue, string newValue)
        {
            return Regex.Replace(text, Regex.Escape(oldValue), (newValue ?? string.Empty).Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// True for non-empty text that is valid Base64 (length a multiple of 4, Base64 characters,
        /// at most two '=' at the end).
        /// </summary>
        public static bool IsBase64(this string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return false;
            text = text.Trim();
            return text.Length % 4 == 0 && Base64Pattern.IsMatch(text);
        }

        /// <summary>
        /// Decodes Base64 text to a UTF-8 string.
        /// </summary>
        public static string Base64Decode(this string text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text.Trim()));
        }

        /// <summary>
        /// Lower-case hex MD5 of the UTF-8 text.
        /// </summary>
        public static string MD5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// Writes a 32-digit hex hash in GUID form (8-4-4-4-12 digits).
        /// </summary>
        public static string FakeMD5Guid(string md5)
        {
            return Guid.ParseExact(md5, "N").ToString("D");
        }

        /// <summary>
        /// A count with a K/M/G suffix above 9 999, e.g. 12 345 gives "12.3K".
        /// </summary>
        public static string Humanise(this long value)
        {
            if (Math.Abs(value) < 10000) return value.ToString("N0");
            string[] suffixes = { "", "K", "M", "G", "T" };
            double number = value;
            int i = 0;
            do
            {
                number /= 1000;
                i++;
            } while (Math.Abs(number) >= 1000 && i < suffixes.Length - 1);
            return number.ToString("0.#") + suffixes[i];
        }

        /// <summary>
        /// A byte count in B, KB, MB, GB or TB (1 KB = 1024 B), e.g. 1536 gives "1.5 KB".
        /// </summary>
        public static string GetBytesReadable(this long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double size = bytes;
            int i = 0;
            while (Math.Abs(size) >= 1024 && i < units.Length - 1)
            {
                size /= 1024;
                i++;
            }
            return size.ToString(i == 0 ? "0" : "0.##") + " " + units[i];
        }
    }
}
