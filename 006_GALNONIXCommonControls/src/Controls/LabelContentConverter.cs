using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace GALNONIX.CommonControls.Controls;

/// <summary>
/// Gives a toggle button a label that follows its IsChecked: set as the button's property
/// (e.g. Tag, then bound to Content), Text="Hide|Show" with SplitChar="|" yields "Hide" while the
/// button is checked and "Show" otherwise. A Text without SplitChar is shown in both states.
/// </summary>
[MarkupExtensionReturnType(typeof(object))]
public class LabelContentConverter : MarkupExtension, IValueConverter
{
    public string Text { get; set; } = string.Empty;

    public char SplitChar { get; set; } = '|';

    /// <summary>
    /// Binds the target property to IsChecked of the element it is set on, through Convert.
    /// </summary>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        var binding = new Binding("IsChecked") { RelativeSource = RelativeSource.Self, Converter = this };
        return binding.ProvideValue(serviceProvider);
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var parts = Text.Split(SplitChar);
        return value is true || parts.Length < 2 ? parts[0] : parts[1];
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return DependencyProperty.UnsetValue;
    }
}
