using System.ComponentModel;
using System.Reflection;
using GALNONIX.Common.Mixed.Attribute;

namespace GALNONIX.Common.Mixed.Extensions;

/// <summary>
/// Display texts of enum members from their attributes; a member without the attribute gives
/// its name.
/// </summary>
public static class EnumExtensions
{
    public static string GetEnumDescription(this Enum value)
    {
        return GetAttribute<DescriptionAttribute>(value)?.Description ?? value.ToString();
    }

    public static string GetEnumHeader(this Enum value)
    {
        return GetAttribute<HeaderAttribute>(value)?.Header ?? value.ToString();
    }

    private static T GetAttribute<T>(Enum value) where T : System.Attribute
    {
        return value.GetType().GetField(value.ToString())?.GetCustomAttribute<T>(false);
    }
}
