/*
 * Code-behind that only runs InitializeComponent for this status bar's markup.
 */
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Activity.ControlsMainWindow;

public partial class MainStatusBar : UserControl
{
    public MainStatusBar()
    {
        InitializeComponent();
    }
}
