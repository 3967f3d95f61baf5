/*
 * Code-behind whose single job is loading this control's XAML.
 */
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Activity.Controls;

public partial class UCWindowOptions : UserControl
{
    public UCWindowOptions()
    {
        InitializeComponent();
    }
}
