/*
 * Holds one observable on/off flag per band, each raising change notification when set so that
 * bound controls stay in step. Most bands start enabled. The 560m, 8m, 5m and 1250cm bands start
 * disabled, as do all bands from 70cm up.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows
{
    public partial class BandsState : ObservableObject
    {
        /// <summary>
        /// The generated property name drops the leading underscore, for example Band2200m, so
        /// renaming a field renames the property that bindings use.
        /// </summary>
        [ObservableProperty]
        private bool _Band2200m = true;

        [ObservableProperty]
        private bool _Band630m = true;

        [ObservableProperty]
        private bool _Band560m = false;

        [ObservableProperty]
        private bool _Band160m = true;

        [ObservableProperty]
        private bool _Band80m = true;

        [ObservableProperty]
        private bool _Band60m = true;

        [ObservableProperty]
        private bool _Band40m = true;

        [ObservableProperty]
        private bool _Band30m = true;

        [ObservableProperty]
        private bool _Band20m = true;

        [ObservableProperty]
        private bool _Band17m = true;

        [ObservableProperty]
        private bool _Band15m = true;

        [ObservableProperty]
        private bool _Band12m = true;

        [ObservableProperty]
        private bool _Band10m = true;

        [ObservableProperty]
        private bool _Band8m = false;

        [ObservableProperty]
        private bool _Band6m = true;

        [ObservableProperty]
        private bool _Band5m = false;

        [ObservableProperty]
        private bool _Band4m = true;

        [ObservableProperty]
        private bool _Band2m = true;

        [ObservableProperty]
        private bool _Band1250cm = false;

        [ObservableProperty]
        private bool _Band70cm = false;

        [ObservableProperty]
        private bool _Band33cm = false;

        [ObservableProperty]
        private bool _Band23cm = false;

        [ObservableProperty]
        private bool _Band13cm = false;
    }
}
