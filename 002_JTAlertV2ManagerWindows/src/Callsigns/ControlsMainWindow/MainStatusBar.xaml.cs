/*
 * Code-behind for the main status bar control; it only loads its XAML content and adds no logic of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using static JTAlertV2.Manager.Windows.Callsigns.Helpers.StatusBarItemHelper;

namespace JTAlertV2.Manager.Windows.Callsigns.ControlsMainWindow;

/// <summary>
/// Interaction logic for MainStatusBar.xaml
/// </summary>
public partial class MainStatusBar : UserControl
{
    public MainStatusBar()
    {
        InitializeComponent();
    }
}
