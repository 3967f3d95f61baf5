/*
 * Code-behind for a call display control exposing four boolean dependency properties that XAML can
 * set or bind: shared sizing and events default to true, status and country display to false. None
 * registers a change callback.
 */
using System.Windows;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Callsigns.Views;
/// <summary>
/// Interaction logic for CallView.xaml
/// </summary>
public partial class CallView : UserControl
{
    /// <summary>
    /// The registered names must match the wrapper property names exactly, or XAML and bindings
    /// will not resolve them.
    /// </summary>
    public static readonly DependencyProperty IsAllowSharedSizeProperty = DependencyProperty.Register("IsAllowSharedSize", typeof(bool), typeof(CallView), new PropertyMetadata(true));
    public static readonly DependencyProperty IsAllowEventsProperty = DependencyProperty.Register("IsAllowEvents", typeof(bool), typeof(CallView), new PropertyMetadata(true));
    public static readonly DependencyProperty IsStatusVisibleProperty = DependencyProperty.Register("IsStatusVisible", typeof(bool), typeof(CallView), new PropertyMetadata(false));
    public static readonly DependencyProperty IsCountryVisibleProperty = DependencyProperty.Register("IsCountryVisible", typeof(bool), typeof(CallView), new PropertyMetadata(false));

    public CallView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// WPF bindings and XAML call GetValue and SetValue directly, bypassing these wrappers, so
    /// logic added to the getters or setters would not run.
    /// </summary>
    public bool IsCountryVisible
    {
        get { return (bool)GetValue(IsCountryVisibleProperty); }
        set { SetValue(IsCountryVisibleProperty, value); }
    }
    public bool IsStatusVisible
    {
        get { return (bool)GetValue(IsStatusVisibleProperty); }
        set { SetValue(IsStatusVisibleProperty, value); }
    }
    public bool IsAllowEvents
    {
        get { return (bool)GetValue(IsAllowEventsProperty); }
        set { SetValue(IsAllowEventsProperty, value); }
    }
    public bool IsAllowSharedSize
    {
        get { return (bool)GetValue(IsAllowSharedSizeProperty); }
        set { SetValue(IsAllowSharedSizeProperty, value); }
    }

}
