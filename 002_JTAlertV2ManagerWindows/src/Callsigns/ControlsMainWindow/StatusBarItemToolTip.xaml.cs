/*
 * Tooltip content control for status bar items that exposes title, subtitle and body strings as
 * dependency properties for its XAML and callers to bind or set.
 */
using System.Windows;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Callsigns.ControlsMainWindow;

/// <summary>
/// Interaction logic for StatusBarItemToolTip.xaml
/// </summary>
public partial class StatusBarItemToolTip : UserControl
{
    /// <summary>
    /// Each text defaults to null until set; the CLR properties below only wrap GetValue and
    /// SetValue, so bindings that go straight to the dependency properties behave the same.
    /// </summary>
    public static readonly DependencyProperty TitleTextProperty = DependencyProperty.Register("TitleText", typeof(string), typeof(StatusBarItemToolTip), new PropertyMetadata(null));

    public static readonly DependencyProperty SubTitleTextProperty = DependencyProperty.Register("SubTitleText", typeof(string), typeof(StatusBarItemToolTip), new PropertyMetadata(null));

    public static readonly DependencyProperty BodyTextProperty = DependencyProperty.Register("BodyText", typeof(string), typeof(StatusBarItemToolTip), new PropertyMetadata(null));
        
    public StatusBarItemToolTip()
    {
        InitializeComponent();
    }

    public string TitleText
    {
        get => (string)GetValue(TitleTextProperty);
        set => SetValue(TitleTextProperty, value);
    }

    public string SubTitleText
    {
        get => (string)GetValue(SubTitleTextProperty);
        set => SetValue(SubTitleTextProperty, value);
    }

    public string BodyText
    {
        get => (string)GetValue(BodyTextProperty);
        set => SetValue(BodyTextProperty, value);
    }
}
