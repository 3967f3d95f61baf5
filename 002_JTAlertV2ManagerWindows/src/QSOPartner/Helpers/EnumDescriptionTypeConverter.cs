/*
 * Enum converter that renders a value as its [Description] text when converting to string. It
 * falls back to the member name if the description is missing or empty, and other target types go
 * to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace JTAlertV2.Manager.Windows.QSOPartner.Helpers;

public class EnumDescriptionTypeConverter : EnumConverter 
{
   public EnumDescriptionTypeConverter(Type type)
      : base(type) { }

   public override object ConvertTo(
   ITypeDescriptorContext context,
   CultureInfo culture,
   object value,
   Type destinationType)
   {
      if (destinationType == typeof(string)) 
      {
         if( value != null )
         { 
            // Flags combinations such as "A, B" and undefined numbers such as "7" match no field.
            // Like null, they come out as an empty string.
            FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
            if( fieldInfo != null ) 
            { 
               DescriptionAttribute[] attributes =
               (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
               return ( ( attributes.Length > 0 ) && ( ! string.IsNullOrEmpty( attributes[0].Description ) ) )
                      ? attributes[0].Description
                      : value.ToString();
            } 
         } 
         return string.Empty;
      } 
      return base.ConvertTo(context , culture , value , destinationType );
   }
}
