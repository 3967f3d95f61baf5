/*
 * Animation choices are none, spin or pulse, and None is the default value.
 */
namespace JTAlertV2.Manager.Windows.Callsigns;

public enum AnimateType
{
    None,
    Spin,
    Pulse
}
