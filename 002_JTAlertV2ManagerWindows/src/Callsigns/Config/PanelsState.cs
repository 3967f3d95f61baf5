/*
 * Holds the observable layout settings for the callsign panels: where sub-panels sit and how they
 * stack, whether headers show, and a per-panel view map keyed by panel index. The constructor
 * seeds seven default panels, and Count reports how many entries the map holds.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns.Config
{
    public partial class PanelsState : ObservableObject
    {
        [ObservableProperty] private SubPanelPlacement _subPanelPlacement = SubPanelPlacement.Bottom;

        [ObservableProperty] private SubPanelOrientation _subPanelOrientation = SubPanelOrientation.Vertical;

        [ObservableProperty] private bool _isShowPanelHeaders = true;

        /// <summary>
        /// Adding or removing entries in this dictionary raises no change notification; only
        /// assigning a new dictionary to View does.
        /// </summary>
        [ObservableProperty] private Dictionary<int, PanelView> _view = [];

        public PanelsState()
        {
            // Keys 0 to 6 are each used once here, since Add throws on a repeated key.
            View.Add(0, new PanelView
            {
                IsVisible = true, ViewType = ViewType.All_Decodes,
                CallDisplayType = CallDisplayType.CallsignCountry
            });
            View.Add(1, new PanelView
            {
                IsVisible = true, ViewType = ViewType.Alert_Callers, IsPersisted = true,
                CallDisplayType = CallDisplayType.CallsignCountryStatus
            });
            View.Add(2, new PanelView { IsVisible = true, ViewType = ViewType.Alerts_Any });
            // Panels 3 to 6 exist but start hidden, so only the first three show by default.
            View.Add(3, new PanelView { IsVisible = false, ViewType = ViewType.Decodes_DX });
            View.Add(4, new PanelView { IsVisible = false, ViewType = ViewType.Decodes_Local });
            View.Add(5, new PanelView { IsVisible = false, ViewType = ViewType.Decodes_CQDX });
            View.Add(6, new PanelView { IsVisible = false, ViewType = ViewType.Decodes_CQ });
        }

        public int Count => View.Count;
    }
}
