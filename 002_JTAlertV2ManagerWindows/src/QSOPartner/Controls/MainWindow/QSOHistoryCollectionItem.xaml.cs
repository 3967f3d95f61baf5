/*
 * User control with two dependency properties, ColorsState and QSOHistory, which its XAML can bind
 * against. The constructor only loads the markup.
 */
using System.Windows;
using System.Windows.Controls;

using JTAlertV2.Manager.Windows.QSOPartner.Config;
using JTAlertV2.Manager.Windows.QSOPartner.Models;

namespace JTAlertV2.Manager.Windows.QSOPartner.Controls.MainWindow;

public partial class QSOHistoryCollectionItem : UserControl
{
    /// <summary>
    /// As in the header control, the default ColorsState is one instance created at registration
    /// and shared by every item whose value is left unset.
    /// </summary>
    public static readonly DependencyProperty ColorsStateProperty = DependencyProperty.Register(
        "ColorsState", typeof(ColorsState), typeof(QSOHistoryCollectionItem), new FrameworkPropertyMetadata(new ColorsState()));

    public ColorsState ColorsState
    {
        get { return (ColorsState)GetValue(ColorsStateProperty); }
        set { SetValue(ColorsStateProperty, value); }
    }

    public static readonly DependencyProperty QSOHistoryProperty = DependencyProperty.Register(
        "QSOHistory", typeof(QSOHistoryModel), typeof(QSOHistoryCollectionItem), new FrameworkPropertyMetadata(default(QSOHistoryModel)));

    /// <summary>
    /// This CLR wrapper only forwards to GetValue and SetValue. WPF bindings and XAML set the
    /// dependency property directly, so any logic added here would be skipped on those paths.
    /// </summary>
    public QSOHistoryModel QSOHistory
    {
        get { return (QSOHistoryModel)GetValue(QSOHistoryProperty); }
        set { SetValue(QSOHistoryProperty, value); }
    }

    public QSOHistoryCollectionItem()
    {
        InitializeComponent();
    }
}
