/*
 * Holds on/off flags choosing which events (decodes clear, band change, mode change, QSO logged)
 * trigger the non-persist and persist clears; the ObservableProperty attribute generates a
 * change-notifying public property for each field.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GALNONIX.Common;

namespace JTAlertV2.Manager.Windows.Callsigns.Config
{
    public partial class AutomationState : ObservableObject
    {       
        //Clears
        [ObservableProperty]
        private bool _isClearNonPersistOnDecodesClear = true;
        [ObservableProperty]
        private bool _isClearNonPersistOnBandChange = true;
        [ObservableProperty]
        private bool _isClearNonPersistOnModeChange = true;
        /// <summary>
        /// Defaults to false, unlike the other three non-persist flags.
        /// </summary>
        [ObservableProperty]
        private bool _isClearNonPersistOnQsoLogged;
        /// <summary>
        /// All persist-clear flags default to false.
        /// </summary>
        [ObservableProperty]
        private bool _isClearPersistOnDecodesClear;
        [ObservableProperty]
        private bool _isClearPersistOnBandChange;
        [ObservableProperty]
        private bool _isClearPersistOnModeChange;

    }
}
