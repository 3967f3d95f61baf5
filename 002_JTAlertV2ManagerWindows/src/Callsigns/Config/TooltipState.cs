/*
 * Holds observable tooltip settings and keeps the title separator's visibility in step with the
 * four content-section flags. Each section flag's change hook recomputes the separator, collapsing
 * it only when location, station, signal and stats are all hidden.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Config
{
    public partial class TooltipState : ObservableObject
    {
        [ObservableProperty] private bool _isVisible = true;
        [ObservableProperty] private int _positionIndex = 1;
        [ObservableProperty] private PlacementMode _placement = PlacementMode.Bottom;
        [ObservableProperty] private bool _isAllowAtnoLabel = true;
        [ObservableProperty] private bool _isAllowManualOpen;
        [ObservableProperty] private bool _isLocationVisible = true;
        [ObservableProperty] private bool _isStationVisible = true;
        [ObservableProperty] private bool _isSignalVisible = true;
        [ObservableProperty] private bool _isStatsVisible = true;
        /// <summary>
        /// With no initializer this starts at the enum default, Visible, which matches all four
        /// section flags starting true; it is only recalculated when one of them changes.
        /// </summary>
        [ObservableProperty] private Visibility _titleSepVisibility;

        private void SetSeparatorVisibility()
        {
            if (IsLocationVisible == false &&
                IsSignalVisible == false &&
                IsStationVisible == false &&
                IsStatsVisible == false)

                TitleSepVisibility = Visibility.Collapsed;
            else
                TitleSepVisibility = Visibility.Visible;
        }

        /// <summary>
        /// The generated setter calls this hook only after the value actually changes.
        /// </summary>
        partial void OnIsLocationVisibleChanged(bool value) => SetSeparatorVisibility();
        partial void OnIsStationVisibleChanged(bool value) => SetSeparatorVisibility();
        partial void OnIsSignalVisibleChanged(bool value) => SetSeparatorVisibility();
        partial void OnIsStatsVisibleChanged(bool value) => SetSeparatorVisibility();
    }
}
