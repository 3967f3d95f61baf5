/*
 * Band groups with their display text in Description attributes, where All is the default.
 */
using System.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Models;

public enum BandRangeType
{
    [Description ("All bands")]
    All,

    [Description ("HF bands (2200m to 10m)")]
    Hf,

    [Description ("VHF/UHF bands (above 10m)")]
    Vhf
}
