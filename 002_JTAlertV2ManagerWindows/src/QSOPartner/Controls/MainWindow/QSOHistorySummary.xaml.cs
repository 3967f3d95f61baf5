/*
 * Code-behind whose constructor only builds the control from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.QSOPartner.Controls.MainWindow;

public partial class QSOHistorySummary : UserControl
{
    public QSOHistorySummary()
    {
        InitializeComponent();
    }
}
