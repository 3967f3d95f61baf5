/*
 * Lists where a sub-panel sits, or Disabled, the default.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Models
{
    public enum SubPanelPlacement
    {
        Disabled,
        Left,
        Right,
        Top,
        Bottom
    }
}
