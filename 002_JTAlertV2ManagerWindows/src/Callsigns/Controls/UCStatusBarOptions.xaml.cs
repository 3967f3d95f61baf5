using System.Windows;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Callsigns.Controls;

/// <summary>
/// Interaction logic for UCStatusBarOptions.xaml
/// </summary>
public partial class UCStatusBarOptions : UserControl
{
    public UCStatusBarOptions()
    {
        // InitializeComponent loads the XAML, so named elements stay null until it has run.
        InitializeComponent();
    }
}
