using System.ComponentModel;
using GALNONIX.Common.Mixed.Attribute;

namespace JTAlertV2.Manager.Windows.Callsigns.Models;

/// <summary>
/// What a panel shows. Header is the panel's title and Description the name in the view type
/// picker; All_Decodes is the default. The alert lists stand last, from Alert_Callers on, which
/// ViewTypeHelper.IsAllowPersist relies on.
/// </summary>
public enum ViewType
{
    [Header ("All Decodes")]
    [Description ("Decodes : All")]
    All_Decodes,

    [Header ("Decodes DX")]
    [Description ("Decodes : DX")]
    Decodes_DX,

    [Header ("Decodes Local")]
    [Description ("Decodes : Local")]
    Decodes_Local,

    [Header ("CQ")]
    [Description ("Decodes : CQ")]
    Decodes_CQ,

    [Header ("CQ DX")]
    [Description ("Decodes : CQ DX")]
    Decodes_CQDX,

    [Header ("B4")]
    [Description ("Decodes : Worked B4")]
    Decodes_B4,

    [Header ("High SNR")]
    [Description ("Decodes : SNR High")]
    SNR_High_Decodes,

    [Header ("Low SNR")]
    [Description ("Decodes : SNR Low")]
    SNR_Low_Decodes,

    [Header ("Distance")]
    [Description ("Decodes : Distance")]
    Distance_Decodes,

    [Header ("Alerts")]
    [Description ("Alerts : Any")]
    Alerts_Any,

    [Header ("Callers")]
    [Description ("Alerts : Callers")]
    Alert_Callers,

    [Header ("DX Entities")]
    [Description ("Alerts : DX Entities")]
    Alert_Dxcc,

    [Header ("USA States")]
    [Description ("Alerts : USA States")]
    Alert_US_State,

    [Header ("VE Provinces")]
    [Description ("Alerts : VE Provinces")]
    Alert_VE_Prov,

    [Header ("Continents")]
    [Description ("Alerts : Continents")]
    Alert_Continent,

    [Header ("CQ Zones")]
    [Description ("Alerts : CQ Zones")]
    Alert_CQ_Zone,

    [Header ("ITU Zones")]
    [Description ("Alerts : ITU Zones")]
    Alert_ITU_Zone,

    [Header ("Grids")]
    [Description ("Alerts : Grid4/6")]
    Alert_Grid,

    [Header ("Prefixes")]
    [Description ("Alerts : Prefixes")]
    Alert_Prefix,

    [Header ("Marathons")]
    [Description ("Alerts : Marathons")]
    Alert_Marathon,

    [Header ("FFMA Grids")]
    [Description ("Alerts : FFMA Grids")]
    Alert_FFMA_Grid,

    [Header ("Directed CQ")]
    [Description ("Alerts : Calls directed at me")]
    Alert_Directed_CQ,

    [Header ("Wanted Calls")]
    [Description ("Alerts : Wanted Calls")]
    Alert_Wanted_Call,

    [Header ("Wanted Call #1")]
    [Description ("Alerts : Wanted Call #1")]
    Alert_Wanted_Call_1,

    [Header ("Wanted Call #2")]
    [Description ("Alerts : Wanted Call #2")]
    Alert_Wanted_Call_2,

    [Header ("Wanted Call #3")]
    [Description ("Alerts : Wanted Call #3")]
    Alert_Wanted_Call_3
}
