/*
 * Same seven switch names and true defaults as BadgeState, but kept as a separate observable
 * object, so its values and notifications change independently of the badge ones.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Config
{
    public partial class BorderState : ObservableObject
    {
        [ObservableProperty]
        private bool _isEnabled = true;

        /// <summary>
        /// Generated as Is73Enabled; its setter raises PropertyChanged only when the new value
        /// differs from the stored one.
        /// </summary>
        [ObservableProperty]
        private bool _is73Enabled = true;

        [ObservableProperty]
        private bool _isCQEnabled = true;

        [ObservableProperty]
        private bool _isDX1Enabled = true;

        [ObservableProperty]
        private bool _isDX2Enabled = true;

        [ObservableProperty]
        private bool _isPOTAEnabled = true;

        [ObservableProperty]
        private bool _isSOTAEnabled = true;
    }
}
