/*
 * Code-behind holding only a constructor, which loads the control's XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

using JTAlertV2.Manager.Windows.QSOPartner.Models;

namespace JTAlertV2.Manager.Windows.QSOPartner.Controls.MainWindow;

public partial class QSOHistoryList : UserControl
{
    public QSOHistoryList()
    {
        InitializeComponent();
    }
}
