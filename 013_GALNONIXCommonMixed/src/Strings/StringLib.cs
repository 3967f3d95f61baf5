using System.Text.RegularExpressions;

namespace GALNONIX.Common.Mixed.Strings;

public static class StringLib
{
    /// <summary>
    /// Lowercase hex MD5 of the UTF-8 text: the same recipe as GALNONIX.Common.Strings.StringLib.MD5,
    /// which the older launcher key uses, so both keys hash alike.
    /// </summary>
    public static string MD5(string text)
    {
        return GALNONIX.Common.Strings.StringLib.MD5(text);
    }

    /// <summary>
    /// Lays a 32 hex digit hash out in GUID form, 8-4-4-4-12, lowercase, e.g.
    /// "00112233-4455-6677-8899-aabbccddeeff". Anything that is not 32 hex digits throws a
    /// FormatException.
    /// </summary>
    public static string FakeMD5Guid(string md5)
    {
        return Guid.ParseExact(md5, "N").ToString("D");
    }

    /// <summary>
    /// Replaces every occurrence of oldValue, ignoring case; newValue is taken literally.
    /// </summary>
    public static string ReplaceCaseInsensitive(this string text, string oldValue, string newValue)
    {
        return Regex.Replace(text, Regex.Escape(oldValue), (newValue ?? string.Empty).Replace("$", "$$"), RegexOptions.IgnoreCase);
    }
}
