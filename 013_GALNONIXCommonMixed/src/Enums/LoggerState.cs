/*
 * Marks a logger as primary, secondary or disabled; Primary is the zero default.
 */
namespace GALNONIX.Common.Mixed.Enums;

public enum LoggerState {
    Primary,
    Secondary,
    Disabled
}
