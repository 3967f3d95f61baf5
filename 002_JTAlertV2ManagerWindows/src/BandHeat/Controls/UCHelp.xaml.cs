using System.Windows;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.BandHeat.Controls;

/// <summary>
///     Interaction logic for UCHelp.xaml
/// </summary>
public partial class UCHelp : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; the control adds no logic here.
    /// </summary>
    public UCHelp()
    {
        InitializeComponent();
    }
}
