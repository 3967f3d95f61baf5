using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.About.ControlsMainWindow;

/// <summary>
/// Interaction logic for MainStatusBar.xaml
/// </summary>
public partial class MainStatusBar : UserControl
{
    /// <summary>
    /// Status bar control with no code-behind logic beyond loading its XAML.
    /// </summary>
    public MainStatusBar()
    {
        InitializeComponent();
    }
}
