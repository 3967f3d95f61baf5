/*
 * XAML markup extension that returns the values of an enum type as an array, for use as a list
 * source. A Nullable<enum> type gets one extra leading slot.
 */
using System;
using System.Windows.Markup;

namespace JTAlertV2.Manager.Windows.QSOPartner.Helpers; 

public class EnumBindingSourceExtension : MarkupExtension
{
    private Type    enumType;

    public EnumBindingSourceExtension() { }

    public EnumBindingSourceExtension( Type enumType )
        => EnumType = enumType;

    public Type EnumType
    {
        get => enumType;
        set
        {
            // Nullable<T> is unwrapped only to check for an enum. The field keeps the type as
            // given, so ProvideValue can tell the two cases apart.
            if (value != enumType)
            {
                if (value != null)
                {
                    var enumType = Nullable.GetUnderlyingType(value) ?? value;

                    if (!enumType.IsEnum) throw new ArgumentException(
                        "Type must be for an Enum.");
                }

                enumType = value;
            }
        }
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        if (enumType == null) throw new InvalidOperationException(
            "The EnumType must be specified.");

        var actualEnumType  = Nullable.GetUnderlyingType(enumType) ?? enumType;
        var enumValues      = Enum.GetValues(actualEnumType);

        if (actualEnumType != enumType) {
            // With 3 members this makes 4 slots: the values go to 1..3, and slot 0 stays
            // zero-filled, holding the enum's 0 value.
            var tempArray = Array.CreateInstance(actualEnumType, enumValues.Length + 1);
            enumValues.CopyTo( tempArray, 1 );
            return tempArray;
        }

        return enumValues;
    }
}
