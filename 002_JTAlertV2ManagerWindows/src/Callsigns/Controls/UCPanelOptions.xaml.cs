using System.Windows;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Callsigns.Controls;

/// <summary>
/// Interaction logic for UCPanelOptions.xaml
/// </summary>
public partial class UCPanelOptions : UserControl
{
    public UCPanelOptions()
    {
        // InitializeComponent loads the XAML, so named elements stay null until it has run.
        InitializeComponent();
    }
}
