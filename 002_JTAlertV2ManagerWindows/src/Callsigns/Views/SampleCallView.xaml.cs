/*
 * A WPF user control, defined in its XAML, that exposes two bool dependency properties, status and
 * country visibility, for the markup and its bindings to read.
 */
using GALNONIX.CommonControls.Utilities;

using System.Windows;
using System.Windows.Controls;

using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns.Views;

/// <summary>
/// Interaction logic for SampleCallView.xaml
/// </summary>
public partial class SampleCallView : UserControl
{
    /// <summary>
    /// Both default to false unless a caller or binding sets them.
    /// </summary>
    public static readonly DependencyProperty IsStatusVisibleProperty = DependencyProperty.Register("IsStatusVisible", typeof(bool), typeof(SampleCallView), new PropertyMetadata(false));
    public static readonly DependencyProperty IsCountryVisibleProperty = DependencyProperty.Register("IsCountryVisible", typeof(bool), typeof(SampleCallView), new PropertyMetadata(false));


    public bool IsCountryVisible
    {
        get => (bool)GetValue(IsCountryVisibleProperty);
        set => SetValue(IsCountryVisibleProperty, value);
    }

    public bool IsStatusVisible
    {
        get => (bool)GetValue(IsStatusVisibleProperty);
        set => SetValue(IsStatusVisibleProperty, value);
    }

    public SampleCallView()
	{
		// This call loads the XAML element tree.
		this.InitializeComponent();
	}


}
