using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.BandHeat.Controls;

/// <summary>
///     Interaction logic for UCOptionsPopup.xaml
/// </summary>
public partial class UCOptionsPopup : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; the control adds no logic here.
    /// </summary>
    public UCOptionsPopup()
    {
        InitializeComponent();
    }
}
