/*
 * Code-behind for the Callsign user control; its constructor only loads the markup through
 * InitializeComponent.
 */
using JTAlertV2.Manager.Windows.Callsigns.ViewModels;

using System.Windows;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Callsigns.Views;
/// <summary>
/// Interaction logic for Callsign.xaml
/// </summary>
public partial class Callsign : UserControl
{
    public Callsign()
    {
        InitializeComponent();
    }
}
