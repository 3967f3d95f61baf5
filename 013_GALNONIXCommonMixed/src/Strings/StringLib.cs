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
    /// GALNONIX.Common.Strings.StringLib.FakeMD5Guid: the 32 hex digits in GUID form, 8-4-4-4-12,
    /// lowercase; anything else throws a FormatException.
    /// </summary>
    public static string FakeMD5Guid(string md5)
    {
        return GALNONIX.Common.Strings.StringLib.FakeMD5Guid(md5);
    }

    /// <summary>
    /// GALNONIX.Common.Strings.StringLib.ReplaceCaseInsensitive: every occurrence of oldValue,
    /// ignoring case; newValue is taken literally.
    /// </summary>
    public static string ReplaceCaseInsensitive(this string text, string oldValue, string newValue)
    {
        return GALNONIX.Common.Strings.StringLib.ReplaceCaseInsensitive(text, oldValue, newValue);
    }
}
