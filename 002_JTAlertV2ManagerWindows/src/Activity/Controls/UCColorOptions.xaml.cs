/*
 * Code-behind that only loads this user control's XAML layout.
 */
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Activity.Controls;

public partial class UCColorOptions : UserControl
{
    public UCColorOptions()
    {
        InitializeComponent();
    }
}
