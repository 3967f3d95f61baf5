/*
 * Code-behind with only a constructor that loads the XAML content.
 */
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Decodes.Controls.MainWindow;

public partial class StatusBar
{
    public StatusBar()
    {
        InitializeComponent();
    }
}
