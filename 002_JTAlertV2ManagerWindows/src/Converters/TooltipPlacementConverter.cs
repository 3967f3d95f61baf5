/*
 * Translates between WPF PlacementMode values and the integers 1 to 5 in both directions, covering
 * only MousePoint, Left, Right, Top and Bottom.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using static System.Windows.Controls.Primitives.PlacementMode;

namespace JTAlertV2.Manager.Windows.Converters;

public class TooltipPlacementConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null, like any placement mode not listed below, leaves the target untouched through
        // Binding.DoNothing instead of writing a value.
        if (value == null)
        {
            return Binding.DoNothing;
        }

        return (PlacementMode) value! switch
        {
            MousePoint => 1,
            Left => 2,
            Right => 3,
            Top => 4,
            Bottom => 5,
            _ => Binding.DoNothing
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return Binding.DoNothing;
        }

        // Inverse of Convert, so 3 gives Right; numbers outside 1 to 5 return Binding.DoNothing.
        return (int) value! switch
        {
            1 => MousePoint,
            2 => Left,
            3 => Right,
            4 => Top,
            5 => Bottom,
            _ => Binding.DoNothing
        };
    }
}
