/*
 * Code-behind whose single job is loading this control's XAML.
 */
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Activity.Controls;

public partial class UCHelp : UserControl
{
    public UCHelp()
    {
        InitializeComponent();
    }
}
