/*
 * A WPF user control whose layout is defined in its XAML markup. This code-behind adds four bool
 * dependency properties so that XAML, styles and bindings can set them on each instance. The
 * constructor only loads the markup.
 */
using GALNONIX.CommonControls.Utilities;

using System.Windows;
using System.Windows.Controls;

using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns.Views;

/// <summary>
/// Interaction logic for CallViewMono.xaml
/// </summary>
public partial class CallViewMono : UserControl
{
    /// <summary>
    /// The string names must match the wrapper property names below. The PropertyMetadata defaults
    /// make shared size and events start true, while status and country start false.
    /// </summary>
    public static readonly DependencyProperty IsAllowSharedSizeProperty = DependencyProperty.Register("IsAllowSharedSize", typeof(bool), typeof(CallViewMono), new PropertyMetadata(true));
    public static readonly DependencyProperty IsAllowEventsProperty = DependencyProperty.Register("IsAllowEvents", typeof(bool), typeof(CallViewMono), new PropertyMetadata(true));
    public static readonly DependencyProperty IsStatusVisibleProperty = DependencyProperty.Register("IsStatusVisible", typeof(bool), typeof(CallViewMono), new PropertyMetadata(false));
    public static readonly DependencyProperty IsCountryVisibleProperty = DependencyProperty.Register("IsCountryVisible", typeof(bool), typeof(CallViewMono), new PropertyMetadata(false));

    public bool IsCountryVisible
    {
        get => (bool)GetValue(IsCountryVisibleProperty);
        // Bindings, styles and XAML attributes call SetValue on the dependency property directly,
        // so code added to these setters would not run for them.
        set => SetValue(IsCountryVisibleProperty, value);
    }

    public bool IsStatusVisible
    {
        get => (bool)GetValue(IsStatusVisibleProperty);
        set => SetValue(IsStatusVisibleProperty, value);
    }

    public bool IsAllowEvents
    {
        get => (bool)GetValue(IsAllowEventsProperty);
        set => SetValue(IsAllowEventsProperty, value);
    }

    public bool IsAllowSharedSize
    {
        get => (bool)GetValue(IsAllowSharedSizeProperty);
        set => SetValue(IsAllowSharedSizeProperty, value);
    }

    public CallViewMono()
	{
		// InitializeComponent builds the element tree from the XAML, so named elements exist only
		// after this call.
		this.InitializeComponent();
	}
}
