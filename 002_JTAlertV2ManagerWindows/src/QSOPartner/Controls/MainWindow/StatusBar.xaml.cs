/*
 * User control code-behind with no members besides a constructor, which calls InitializeComponent
 * to load its markup.
 */
using System.Windows;
using System.Windows.Controls;

using JTAlertV2.Manager.Windows.QSOPartner.Config;

namespace JTAlertV2.Manager.Windows.QSOPartner.Controls.MainWindow;
/// <summary>
/// Interaction logic for StatusBar.xaml
/// </summary>
public partial class StatusBar : UserControl
{
    public StatusBar()
    {
        InitializeComponent();
    }
}
