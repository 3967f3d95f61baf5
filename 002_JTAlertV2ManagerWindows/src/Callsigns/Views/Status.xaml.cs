/*
 * A WPF user control whose code-behind only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns.Views;

/// <summary>
/// Interaction logic for Status.xaml
/// </summary>
public partial class Status : UserControl
{
    public Status()
    {
        this.InitializeComponent();
    }
}
