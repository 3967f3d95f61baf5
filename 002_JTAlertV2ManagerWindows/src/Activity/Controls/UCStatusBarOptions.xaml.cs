/*
 * Code-behind that only loads this user control's XAML markup.
 */
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Activity.Controls;

public partial class UCStatusBarOptions : UserControl
{
    public UCStatusBarOptions()
    {
        InitializeComponent();
    }
}
