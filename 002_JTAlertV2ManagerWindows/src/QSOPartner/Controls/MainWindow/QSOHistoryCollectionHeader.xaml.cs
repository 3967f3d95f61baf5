/*
 * User control that exposes one dependency property, ColorsState, so its XAML and a parent can
 * bind colours to it. The constructor only loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

using JTAlertV2.Manager.Windows.QSOPartner.Config;
using JTAlertV2.Manager.Windows.QSOPartner.Models;

namespace JTAlertV2.Manager.Windows.QSOPartner.Controls.MainWindow;

public partial class QSOHistoryCollectionHeader : UserControl
{
    /// <summary>
    /// The metadata default is a single ColorsState instance, created once at registration. Every
    /// header that never receives its own value shares that instance.
    /// </summary>
    public static readonly DependencyProperty ColorsStateProperty = DependencyProperty.Register(
        "ColorsState", typeof(ColorsState), typeof(QSOHistoryCollectionHeader), new FrameworkPropertyMetadata(new ColorsState()));

    public ColorsState ColorsState
    {
        get { return (ColorsState)GetValue(ColorsStateProperty); }
        set { SetValue(ColorsStateProperty, value); }
    }

    public QSOHistoryCollectionHeader()
    {
        InitializeComponent();
    }
}
