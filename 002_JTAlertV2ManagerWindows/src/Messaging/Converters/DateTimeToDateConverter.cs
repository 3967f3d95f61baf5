using System;
using System.Globalization;
using System.Windows.Data;

namespace JTAlertV2.Manager.Windows.Messaging.Converters;

/// <summary>
/// Drops the time of day, so messages group under their calendar date; other values pass through.
/// </summary>
public class DateTimeToDateConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => value is DateTime dt ? dt.Date : value;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => value;
}
