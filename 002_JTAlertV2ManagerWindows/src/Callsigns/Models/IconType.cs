/*
 * Icon kinds with display text in Description attributes, where None, shown as "No Icon", is the
 * zero value and default.
 */
using System.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Models;

public enum IconType
{
    [Description ("No Icon")]
    None,

    [Description ("Lotw")]
    Lotw,

    [Description ("Eqsl (AG)")]
    Eqsl,

    [Description ("Clublog (OQRS)")]
    Oqrs,

    [Description ("Online JTAlert messaging")]
    Online,

    [Description ("Worked before (B4)")]
    B4,

    [Description ("Low Confidence")]
    LowConfidence
}
