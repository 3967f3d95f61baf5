using System.Globalization;
using System.Windows.Data;

namespace JTAlertV2.Manager.Windows.Callsigns.Helpers;

/// <summary>
/// Hands a MultiBinding's values on as one object[], the form the panel commands of
/// CallsignsWindowVM take, e.g. [persist flag, panel index] or [panel index, display type].
/// </summary>
public class ValuesToArrayConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) => values.Clone();

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
