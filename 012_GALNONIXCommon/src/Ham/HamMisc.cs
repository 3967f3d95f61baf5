using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace GALNONIX.Common.Ham
{
    public static class HamMisc
    {
        /// <summary>
        /// Removes bracketed comments from a log value and trims it, e.g. "NJ (Morris)" becomes "NJ".
        /// Null gives an empty string.
        /// </summary>
        public static string StripComments(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            return Regex.Replace(value, @"\s*(\([^)]*\)|\[[^\]]*\]|\{[^}]*\})", string.Empty).Trim();
        }

        /// <summary>
        /// Band name of a band id, e.g. 9 gives "20m"; 0 or an unknown id gives an empty string.
        /// </summary>
        public static string BandName(int id) => id > 0 && id < BandNames.Length ? BandNames[id] : string.Empty;

        public static string ModeName(int id) => id > 0 && id < ModeNames.Length ? ModeNames[id] : string.Empty;

        /// <summary>
        /// Two-letter code of a US state or Canadian province id, e.g. "NJ" or "ON".
        /// </summary>
        public static string USStateVEProvCode(int id) => id > 0 && id < StateNames.GetLength(0) ? StateNames[id, 0] : string.Empty;

        public static string USStateVEProvName(int id) => id > 0 && id < StateNames.GetLength(0) ? StateNames[id, 1] : string.Empty;

        /// <summary>
        /// Entity name of an ADIF DXCC code, e.g. 291 gives "United States of America".
        /// </summary>
        public static string DxccName(int id) => DxccCountryLib.Countries.TryGetValue(id, out var country) ? country.Name : string.Empty;

        /// <summary>
        /// No county list ships with this library (see README), so every id gives an empty string.
        /// </summary>
        public static string CntyName(int id) => string.Empty;

        /// <summary>
        /// A decode's time offset in seconds with one decimal, e.g. 0.26 gives "0.3" and -1.04 gives
        /// "-1.0"; a value that rounds to zero shows as "0.0", never "-0.0".
        /// </summary>
        public static string DTFormatted(double dt) => dt.ToString("0.0;-0.0;0.0", CultureInfo.InvariantCulture);

        /// <summary>
        /// Band names by band id (0 = none), the rows of the Decodes lookup table "band".
        /// </summary>
        private static readonly string[] BandNames =
        {
            "", "2190m", "630m", "560m", "160m", "80m", "60m", "40m", "30m", "20m", "17m", "15m", "12m", "10m", "8m", "6m", "5m",
            "4m", "2m", "1.25m", "70cm", "33cm", "23cm", "13cm", "9cm", "6cm", "3cm", "1.25cm", "6mm", "4mm", "2.5mm", "2mm", "1mm"
        };

        /// <summary>
        /// Mode names by mode id (0 = none), the rows of the Decodes lookup table "mode".
        /// </summary>
        private static readonly string[] ModeNames = { "", "FT8", "FT4", "JT65", "JT9", "JT4", "Q65", "MSK144", "FST4", "FST4W", "WSPR" };

        /// <summary>
        /// US states (with DC) then Canadian provinces and territories by state id (0 = none), the
        /// rows of the Decodes lookup table "state".
        /// </summary>
        private static readonly string[,] StateNames =
        {
            {"", ""},
            {"AK", "Alaska"}, {"AL", "Alabama"}, {"AR", "Arkansas"}, {"AZ", "Arizona"},
            {"CA", "California"}, {"CO", "Colorado"}, {"CT", "Connecticut"}, {"DC", "District of Columbia"},
            {"DE", "Delaware"}, {"FL", "Florida"}, {"GA", "Georgia"}, {"HI", "Hawaii"},
            {"IA", "Iowa"}, {"ID", "Idaho"}, {"IL", "Illinois"}, {"IN", "Indiana"},
            {"KS", "Kansas"}, {"KY", "Kentucky"}, {"LA", "Louisiana"}, {"MA", "Massachusetts"},
            {"MD", "Maryland"}, {"ME", "Maine"}, {"MI", "Michigan"}, {"MN", "Minnesota"},
            {"MO", "Missouri"}, {"MS", "Mississippi"}, {"MT", "Montana"}, {"NC", "North Carolina"},
            {"ND", "North Dakota"}, {"NE", "Nebraska"}, {"NH", "New Hampshire"}, {"NJ", "New Jersey"},
            {"NM", "New Mexico"}, {"NV", "Nevada"}, {"NY", "New York"}, {"OH", "Ohio"},
            {"OK", "Oklahoma"}, {"OR", "Oregon"}, {"PA", "Pennsylvania"}, {"RI", "Rhode Island"},
            {"SC", "South Carolina"}, {"SD", "South Dakota"}, {"TN", "Tennessee"}, {"TX", "Texas"},
            {"UT", "Utah"}, {"VA", "Virginia"}, {"VT", "Vermont"}, {"WA", "Washington"},
            {"WI", "Wisconsin"}, {"WV", "West Virginia"}, {"WY", "Wyoming"}, {"AB", "Alberta"},
            {"BC", "British Columbia"}, {"MB", "Manitoba"}, {"NB", "New Brunswick"}, {"NL", "Newfoundland and Labrador"},
            {"NS", "Nova Scotia"}, {"NT", "Northwest Territories"}, {"NU", "Nunavut"}, {"ON", "Ontario"},
            {"PE", "Prince Edward Island"}, {"QC", "Quebec"}, {"SK", "Saskatchewan"}, {"YT", "Yukon"},
        };
    }
}
