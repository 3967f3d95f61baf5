/*
 * Code-behind that only loads the control's XAML content through InitializeComponent.
 */
using System.Windows.Controls;

namespace GALNONIX.CommonControls;

public partial class WindowStyleCloseButton : UserControl
{
    public WindowStyleCloseButton()
    {
        InitializeComponent();
    }
}
