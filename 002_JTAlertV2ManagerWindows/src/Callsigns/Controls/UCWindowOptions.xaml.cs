using System.Windows;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Callsigns.Controls;

/// <summary>
/// Interaction logic for UCWindowOptions.xaml
/// </summary>
public partial class UCWindowOptions : UserControl
{
    public UCWindowOptions()
    {
        // InitializeComponent loads the XAML, so named elements stay null until it has run.
        InitializeComponent();
    }
}
