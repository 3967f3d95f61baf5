/*
 * Chooses any mode, any digital mode or an individual mode; converted by LocalizedEnumConverter.
 */
using System.ComponentModel;
using GALNONIX.Common.Mixed.Converters;

namespace GALNONIX.Common.Mixed.Enums;

[TypeConverter(typeof(LocalizedEnumConverter))]
public enum ByModeType {
    Any,
    AnyDigital,
    Individual
}
