using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Activity.Controls;

public partial class UCModeOptions : UserControl
{
    public UCModeOptions()
    {
        // Loads the XAML; until then the CboContFilter field is null.
        InitializeComponent();
    }
}
