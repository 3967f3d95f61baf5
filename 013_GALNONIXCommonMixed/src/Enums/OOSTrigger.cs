/*
 * Trigger options for OOS: any decode, any distance decode, or a triggered alert.
 */
namespace GALNONIX.Common.Mixed.Enums;

public enum OOSTrigger {
    AnyDecode,
    AnyDistanceDecode,
    AlertTriggered,
}
