/*
 * Selects a callbook service, or None, which is the zero default value.
 */
namespace GALNONIX.Common.Mixed.Enums;

public enum CallbookType {
    None,
    Qrz,
    HamQth,
    QrzCq
}
