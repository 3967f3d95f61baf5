using System.ComponentModel;
using System.Globalization;
using GALNONIX.Common.Mixed.Extensions;

namespace GALNONIX.Common.Mixed.Converters;

/// <summary>
/// Shows enum members by their [Description] text (their name when they have none).
/// </summary>
public class LocalizedEnumConverter : EnumConverter
{
    public LocalizedEnumConverter(Type type) : base(type)
    {
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (destinationType == typeof(string) && value is Enum e)
        {
            return e.GetEnumDescription();
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}
