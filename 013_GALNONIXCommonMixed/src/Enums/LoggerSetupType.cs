/*
 * Automatic or manual logger setup; LocalizedEnumConverter is its type converter.
 */
using System.ComponentModel;
using GALNONIX.Common.Mixed.Converters;

namespace GALNONIX.Common.Mixed.Enums;

[TypeConverter(typeof(LocalizedEnumConverter))]
public enum LoggerSetupType {
    Automatic,
    Manual
}
