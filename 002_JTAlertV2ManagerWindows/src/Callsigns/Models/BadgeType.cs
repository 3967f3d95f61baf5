namespace JTAlertV2.Manager.Windows.Callsigns.Models;

/// <summary>
/// The badge a call's tile shows, taken from its decode text; None shows no badge.
/// </summary>
public enum BadgeType
{
    None,
    Default,
    CQ,
    DirectedCQ,
    DX,
    _73,
    RR73,
    POTA,
    SOTA
}
