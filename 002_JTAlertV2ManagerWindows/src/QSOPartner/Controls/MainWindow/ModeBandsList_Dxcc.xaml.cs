/*
 * Code-behind for a user control that defines no members beyond a constructor, which calls
 * InitializeComponent to build the control from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

using JTAlertV2.Manager.Windows.QSOPartner.Config;
using JTAlertV2.Manager.Windows.QSOPartner.Models;

namespace JTAlertV2.Manager.Windows.QSOPartner.Controls.MainWindow;

/// <summary>
/// Interaction logic for ModeBandsList_Dxcc.xaml
/// </summary>
public partial class ModeBandsList_Dxcc : UserControl
{
    public ModeBandsList_Dxcc()
    {
        InitializeComponent();
    }
}
