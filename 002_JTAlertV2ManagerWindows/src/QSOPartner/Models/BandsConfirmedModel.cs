/*
 * Holds one row of per-band confirmation data: a mode string plus one BandCfmState value for each
 * of eighteen bands, from 2200m down to 2m. Every property stores into its own private field
 * through SetProperty on the BindableBase base class, so any change handling is left to that base.
 * The row has no logic of its own apart from ToString, which returns the mode.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using GALNONIX.Core;

using Newtonsoft.Json;


namespace JTAlertV2.Manager.Windows.QSOPartner.Models
{
    public class BandsConfirmedModel: BindableBase
    {
        /// <summary>
        /// Mode is the only text in the row, and ToString returns it, so a row whose mode was never
        /// set renders as null wherever ToString is used.
        /// </summary>
        private string mode;
        private BandCfmState band2200m;
        private BandCfmState band630m;
        private BandCfmState band560m;
        private BandCfmState band160m;
        /// <summary>
        /// This field is spelled band80M with a capital M, unlike the other band fields. The
        /// Band80m property is the only member that reads or writes it, so a rename must change
        /// both.
        /// </summary>
        private BandCfmState band80M;
        private BandCfmState band60m;
        private BandCfmState band40m;
        private BandCfmState band30m;
        private BandCfmState band20m;
        private BandCfmState band17m;
        private BandCfmState band15m;
        private BandCfmState band12m;
        private BandCfmState band10m;
        private BandCfmState band8m;
        private BandCfmState band6m;
        private BandCfmState band5m;
        private BandCfmState band4m;
        private BandCfmState band2m;

        public string Mode
        {
            get => mode;
            set => SetProperty(ref mode, value);
        }

        /// <summary>
        /// The band properties run from the lowest frequency band, 2200m, to the highest, 2m. Each
        /// getter returns its field unchanged, and each setter passes the field by ref so
        /// SetProperty can replace it.
        /// </summary>
        public BandCfmState Band2200m
        {
            get => band2200m;
            set => SetProperty(ref band2200m, value);
        }
        public BandCfmState Band630m
        {
            get => band630m;
            set => SetProperty(ref band630m, value);
        }
        public BandCfmState Band560m
        {
            get => band560m;
            set => SetProperty(ref band560m, value);
        }
        
        public BandCfmState Band160m
        {
            get => band160m;
            set => SetProperty(ref band160m, value);
        }
        public BandCfmState Band80m
        {
            get => band80M;
            set => SetProperty(ref band80M, value);
        }
        public BandCfmState Band60m
        {
            get => band60m;
            set => SetProperty(ref band60m, value);
        }
        public BandCfmState Band40m
        {
            get => band40m;
            set => SetProperty(ref band40m, value);
        }
        public BandCfmState Band30m
        {
            get => band30m;
            set => SetProperty(ref band30m, value);
        }
        public BandCfmState Band20m
        {
            get => band20m;
            set => SetProperty(ref band20m, value);
        }
        public BandCfmState Band17m
        {
            get => band17m;
            set => SetProperty(ref band17m, value);
        }
        public BandCfmState Band15m
        {
            get => band15m;
            set => SetProperty(ref band15m, value);
        }
        public BandCfmState Band12m
        {
            get => band12m;
            set => SetProperty(ref band12m, value);
        }
        public BandCfmState Band10m
        {
            get => band10m;
            set => SetProperty(ref band10m, value);
        }
        public BandCfmState Band8m
        {
            get => band8m;
            set => SetProperty(ref band8m, value);
        }
        public BandCfmState Band6m
        {
            get => band6m;
            set => SetProperty(ref band6m, value);
        }
        public BandCfmState Band5m
        {
            get => band5m;
            set => SetProperty(ref band5m, value);
        }
        public BandCfmState Band4m
        {
            get => band4m;
            set => SetProperty(ref band4m, value);
        }
        public BandCfmState Band2m
        {
            get => band2m;
            set => SetProperty(ref band2m, value);
        }

        /// <summary>
        /// Returns Mode unchanged, so the result is null until Mode has been assigned.
        /// </summary>
        public override string ToString()
        {
            return Mode;
        }
    }
}
