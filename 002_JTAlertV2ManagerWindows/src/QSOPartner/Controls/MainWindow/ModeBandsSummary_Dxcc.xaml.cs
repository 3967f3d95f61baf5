/*
 * Code-behind that adds no properties or handlers of its own. Its constructor only runs
 * InitializeComponent to build the control.
 */
using System.Windows;
using System.Windows.Controls;

using JTAlertV2.Manager.Windows.QSOPartner.Models;
using JTAlertV2.Manager.Windows.QSOPartner.Config;


namespace JTAlertV2.Manager.Windows.QSOPartner.Controls.MainWindow;

/// <summary>
/// Interaction logic for ModeBandsSummary_Dxcc.xaml
/// </summary>
public partial class ModeBandsSummary_Dxcc : UserControl
{
    public ModeBandsSummary_Dxcc()
    {
        InitializeComponent();
    }
}
