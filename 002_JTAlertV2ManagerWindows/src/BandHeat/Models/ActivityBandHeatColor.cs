/*
 * Holds one color string per amateur band, 18 bands from 2m to 2200m, for binding in the band heat
 * views. It derives from BindableBase, and every property writes through SetProperty, so a view
 * bound to a band color can follow changes to it after construction.
 */
using GALNONIX.Core;

namespace JTAlertV2.Manager.Windows.BandHeat.Models
{
    public class ActivityBandHeatColor : BindableBase
    {
        /// <summary>
        /// Every band starts with the same color, "Silver" unless the caller passes another, so no
        /// property is null after construction, even though the fields are declared as non-nullable
        /// strings with no initializer of their own.
        /// </summary>
        public ActivityBandHeatColor(string defaultColor = "Silver")
        {
            band2m = defaultColor;
            band4m = defaultColor;
            band5m = defaultColor;
            band6m = defaultColor;
            band8m = defaultColor;
            band10m = defaultColor;
            band12m = defaultColor;
            band15m = defaultColor;
            band17m = defaultColor;
            band20m = defaultColor;
            band30m = defaultColor;
            band40m = defaultColor;
            band60m = defaultColor;
            band80m = defaultColor;
            band160m = defaultColor;
            band560m = defaultColor;
            band630m = defaultColor;
            band2200m= defaultColor;
        }

        #region Band Properties
        /// <summary>
        /// All 18 properties follow one pattern: a private backing field read by the getter and
        /// written only through SetProperty, so a new band needs a field, a property and a line in
        /// the constructor.
        /// </summary>
        private string band2200m;
        public string Band2200m { get { return band2200m; } set { SetProperty(ref band2200m, value); } }

        private string band630m;
        public string Band630m { get { return band630m; } set { SetProperty(ref band630m, value); } }

        private string band560m;
        public string Band560m { get { return band560m; } set { SetProperty(ref band560m, value); } }

        private string band160m;
        public string Band160m { get { return band160m; } set { SetProperty(ref band160m, value); } }

        private string band80m;
        public string Band80m { get { return band80m; } set { SetProperty(ref band80m, value); } }

        private string band60m;
        public string Band60m { get { return band60m; } set { SetProperty(ref band60m, value); } }

        private string band40m;
        public string Band40m { get { return band40m; } set { SetProperty(ref band40m, value); } }

        private string band30m;
        public string Band30m { get { return band30m; } set { SetProperty(ref band30m, value); } }

        private string band20m;
        public string Band20m { get { return band20m; } set { SetProperty(ref band20m, value); } }

        private string band17m;
        public string Band17m { get { return band17m; } set { SetProperty(ref band17m, value); } }

        private string band15m;
        public string Band15m { get { return band15m; } set { SetProperty(ref band15m, value); } }

        private string band12m;
        public string Band12m { get { return band12m; } set { SetProperty(ref band12m, value); } }

        private string band10m;
        public string Band10m { get { return band10m; } set { SetProperty(ref band10m, value); } }

        private string band8m;
        public string Band8m { get { return band8m; } set { SetProperty(ref band8m, value); } }

        private string band6m;
        public string Band6m { get { return band6m; } set { SetProperty(ref band6m, value); } }

        private string band5m;
        public string Band5m { get { return band5m; } set { SetProperty(ref band5m, value); } }

        private string band4m;
        public string Band4m { get { return band4m; } set { SetProperty(ref band4m, value); } }

        private string band2m;
        public string Band2m { get { return band2m; } set { SetProperty(ref band2m, value); } }
        #endregion

    }
}
