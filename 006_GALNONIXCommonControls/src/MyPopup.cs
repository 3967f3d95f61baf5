using System.Windows.Controls.Primitives;

namespace GALNONIX.CommonControls;

/// <summary>
/// The options popup of the Manager's windows. Those windows set its placement (a custom
/// callback) and open it through Popup's own properties, so it adds nothing to Popup.
/// </summary>
public class MyPopup : Popup
{
}
