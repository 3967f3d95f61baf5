/*
 * Multi-binding converter that gives true when its first two bound values match and false
 * otherwise. Any further values are ignored, and ConvertBack is unsupported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JTAlertV2.Manager.Windows.QSOPartner.Converters; 

public class ModeHighlightConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object  parameter, CultureInfo culture )
    {
        if( values == null )
        {
            return Binding.DoNothing;
        }
            
        // Should only be 2 values, but who knows what the user/programmer might do
        if( values.Length < 2 )
        {
            return Binding.DoNothing;
        }   
            
            
            
        // DoNothing keeps the target's current value while either source is still unresolved.
        if( values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue )
        {
            return Binding.DoNothing;
        }    
                
        // Both operands are typed object, so == compares references and no Equals override is
        // called.
        return values[0] == values[1];
        
      }

    public  object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture )
        => throw new NotSupportedException();
}
