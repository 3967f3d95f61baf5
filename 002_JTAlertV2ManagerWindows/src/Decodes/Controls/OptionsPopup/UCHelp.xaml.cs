/*
 * Code-behind whose single job is running InitializeComponent on construction.
 */
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Decodes.Controls.OptionsPopup;

public partial class UCHelp
{
    public UCHelp()
    {
        InitializeComponent();
    }
}
