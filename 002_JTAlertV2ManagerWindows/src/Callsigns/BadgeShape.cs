/*
 * Badge outline shapes, where Circle is the zero value and default.
 */
namespace JTAlertV2.Manager.Windows.Callsigns;

public enum BadgeShape
{
    Circle,
    Square,
    Pentagram
}
