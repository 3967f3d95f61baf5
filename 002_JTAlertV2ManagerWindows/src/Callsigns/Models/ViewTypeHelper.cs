using GALNONIX.Common.Mixed.Extensions;

namespace JTAlertV2.Manager.Windows.Callsigns.Models;

/// <summary>
/// The rules each panel applies to its view type: its names, whether its calls may be kept
/// (persisted) and which sort options it takes.
/// </summary>
public static class ViewTypeHelper
{
    public static string GetHeader(this ViewType viewType) => viewType.GetEnumHeader();

    public static string GetDescription(this ViewType viewType) => viewType.GetEnumDescription();

    /// <summary>
    /// Only the alert lists (every Alert_ type, Alerts_Any aside) may keep their calls.
    /// </summary>
    public static bool IsAllowPersist(this ViewType viewType)
        => viewType >= ViewType.Alert_Callers;

    /// <summary>
    /// Persistable lists take the persist sort orders, except Callers, which has its own.
    /// </summary>
    public static bool IsPersistSortable(this ViewType viewType)
        => viewType.IsAllowPersist() && viewType != ViewType.Alert_Callers;

    /// <summary>
    /// Plain decode lists take the callsign/SNR sort; B4, SNR and distance lists have their own
    /// sorts and alert lists the persist sort.
    /// </summary>
    public static bool IsAlphaSortable(this ViewType viewType)
        => viewType is ViewType.All_Decodes or ViewType.Decodes_DX or ViewType.Decodes_Local
            or ViewType.Decodes_CQ or ViewType.Decodes_CQDX or ViewType.Alerts_Any;
}
