using System.ComponentModel;
using System.Globalization;
using GALNONIX.Common.Mixed.Extensions;

namespace GALNONIX.Common.Mixed.Converters;

/// <summary>
/// Shows enum members by their [Description] text (their name when they have none) and reads
/// either form back.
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

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        if (value is string text)
        {
            foreach (Enum e in Enum.GetValues(EnumType))
            {
                if (e.GetEnumDescription() == text)
                {
                    return e;
                }
            }
        }

        return base.ConvertFrom(context, culture, value);
    }
}
