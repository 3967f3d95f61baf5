using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.BandHeat.Controls;

/// <summary>
///     Interaction logic for UCBandOptions.xaml
/// </summary>
public partial class UCBandOptions : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; the control adds no logic here.
    /// </summary>
    public UCBandOptions()
    {
        InitializeComponent();
    }
}
