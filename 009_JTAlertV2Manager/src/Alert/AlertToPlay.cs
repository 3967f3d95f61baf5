/*
 * Carries one alert as plain string properties: the alert number, type and trigger, the decoded
 * text, station, band and location details, and confirmation and first-contact flags. All values
 * stay as text rather than parsed numbers, dates or booleans, so callers compare or convert them
 * themselves. ToString reduces the alert to a short one-line summary.
 */
namespace JTAlertV2.Manager.Alert
{
    public class AlertToPlay
    {
        public string AlertNo { get; set; }

        public string AlertType { get; set; }

        public string AlertTrig { get; set; }

        public string Decode { get; set; }
        public string Call { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Band { get; set; }
        public string Mode { get; set; }
        public string QRG { get; set; }
        public string DF { get; set; }
        public string DB { get; set; }
        public string Dxcc { get; set; }
        public string Country { get; set; }
        public string MthonCountry { get; set; }
        public string CQZone { get; set; }
        public string ITUZone { get; set; }
        public string Continent { get; set; }
        public string State { get; set; }
        public string Province { get; set; }
        public string Grid { get; set; }
        public string Prefix { get; set; }
        public string Bearing { get; set; }
        public string Distance { get; set; }
        public string Eqsl { get; set; }
        public string Lotw { get; set; }
        public string LotwDate { get; set; }
        public string IsAtnoDxcc { get; set; }
        public string IsAtnoState { get; set; }
        public string IsAtnoProv { get; set; }

        /// <summary>
        /// Joins four fields with a comma and space. For example, Call "X1", Band "20m", Mode "FT8"
        /// and Decode "CQ" give "X1, 20m, FT8, CQ". A null field prints as empty text, giving ", ,
        /// , " when all four are unset.
        /// </summary>
        public override string ToString()
        {
            return $"{this.Call}, {this.Band}, {this.Mode}, {this.Decode}";
        }
    }
}
