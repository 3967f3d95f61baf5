namespace JTAlertV2.Manager.Windows.Callsigns.Models;

/// <summary>
/// The view type setting a persist settings command changes (see ViewTypeModel).
/// </summary>
public enum ViewTypePersistProperty
{
    AutoClearPeriod,
    IsShowInfo,
    IsShowLevel,
    IsShowCount,
    IsShowTime,
    CallSortIndex
}
