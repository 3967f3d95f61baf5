/*
 * Builds a dictionary holding one display-options model per ViewType value, so later code can look
 * up whether a view type may be persisted, whether it starts persisted, and whether it shows info,
 * level, count and time. The constructor walks every enum value and sorts each into one of three
 * presets.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class ViewTypesState : ObservableObject
{
    /// <summary>
    /// Adding entries does not raise a change notification; only replacing the whole dictionary
    /// does.
    /// </summary>
    [ObservableProperty] private Dictionary<ViewType, ViewTypeModel> _property = [];

    public ViewTypesState()
    {
        // Because the loop enumerates the enum, a newly added ViewType value gets an entry
        // automatically and falls into the default preset unless it is listed in a case below.
        foreach (var enumValue in Enum.GetValues(typeof(ViewType)).Cast<ViewType>())
        {
            switch (enumValue)
            {
                    // Callers is the only view type that starts persisted; it also shows all four
                    // details.
                    case ViewType.Alert_Callers: // Callers
                        Property.Add(enumValue, new ViewTypeModel
                        {
                            Value = enumValue,
                            IsAllowPersist = true,
                            IsPersisted = true,
                            IsShowInfo = true,
                            IsShowLevel = true,
                            IsShowCount = true,
                            IsShowTime = true
                        });
                        break;

                    case ViewType.Alert_Dxcc: // DX Entities
                    case ViewType.Alert_US_State: // USA States
                    case ViewType.Alert_VE_Prov: // VE Provinces
                    case ViewType.Alert_Continent: // Continents
                    case ViewType.Alert_CQ_Zone: // CQ Zones
                    case ViewType.Alert_ITU_Zone: // ITU Zones
                    case ViewType.Alert_Grid: // Grid4/6
                    case ViewType.Alert_Prefix: // Prefixes
                    case ViewType.Alert_Marathon: // Marathons
                    case ViewType.Alert_Wanted_Call: // Wanted Calls
                    case ViewType.Alert_Wanted_Call_1: // WantedCall1
                    case ViewType.Alert_Wanted_Call_2: // WantedCall2
                    case ViewType.Alert_FFMA_Grid: // FFMA Grids
                    case ViewType.Alert_Directed_CQ: // Calls directed at me
                    case ViewType.Alert_Wanted_Call_3: // WantedCall3
                        // These alert types may be persisted but start unpersisted, with all four
                        // details shown; for example, Alert_Grid gets IsAllowPersist true and
                        // IsPersisted false.
                        Property.Add(enumValue, new ViewTypeModel
                        {
                            Value = enumValue,
                            IsAllowPersist = true,
                            IsPersisted = false,
                            IsShowInfo = true,
                            IsShowLevel = true,
                            IsShowCount = true,
                            IsShowTime = true
                        });
                        break;

                    // Any value not matched above, such as Decodes_DX, gets every flag set to
                    // false, so it cannot be persisted and shows none of the details.
                    default:
                        Property.Add(enumValue, new ViewTypeModel
                        {
                            Value = enumValue,
                            IsAllowPersist = false, // others
                            IsPersisted = false,
                            IsShowInfo = false,
                            IsShowLevel = false,
                            IsShowCount = false,
                            IsShowTime = false
                        });
                        break;
            }
        }
    }
}
