/*
 * Partial class whose constructor only loads the markup-defined interface.
 */
using System.Windows.Controls;

namespace JTAlertV2.Manager.Windows.Controls;

public partial class UCZoomControls
{
    public UCZoomControls()
    {
        InitializeComponent();
    }
}
