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
        public static string DxccName(int id) => DxccNames.TryGetValue(id, out var name) ? name : string.Empty;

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

        /// <summary>
        /// Current DXCC entities by their ADIF entity code, the rows of the Decodes lookup table "dxcc".
        /// </summary>
        private static readonly Dictionary<int, string> DxccNames = new Dictionary<int, string>
        {
            {1, "Canada"}, {3, "Afghanistan"}, {4, "Agalega & St. Brandon Is."}, {5, "Aland Is."},
            {6, "Alaska"}, {7, "Albania"}, {9, "American Samoa"}, {10, "Amsterdam & St. Paul Is."},
            {11, "Andaman & Nicobar Is."}, {12, "Anguilla"}, {13, "Antarctica"}, {14, "Armenia"},
            {15, "Asiatic Russia"}, {16, "New Zealand Subantarctic Is."}, {17, "Aves I."}, {18, "Azerbaijan"},
            {20, "Baker & Howland Is."}, {21, "Balearic Is."}, {22, "Palau"}, {24, "Bouvet"},
            {27, "Belarus"}, {29, "Canary Is."}, {31, "C. Kiribati (British Phoenix Is.)"}, {32, "Ceuta & Melilla"},
            {33, "Chagos Is."}, {34, "Chatham Is."}, {35, "Christmas I."}, {36, "Clipperton I."},
            {37, "Cocos I."}, {38, "Cocos (Keeling) Is."}, {40, "Crete"}, {41, "Crozet I."},
            {43, "Desecheo I."}, {45, "Dodecanese"}, {46, "East Malaysia"}, {47, "Easter I."},
            {48, "E. Kiribati (Line Is.)"}, {49, "Equatorial Guinea"}, {50, "Mexico"}, {51, "Eritrea"},
            {52, "Estonia"}, {53, "Ethiopia"}, {54, "European Russia"}, {56, "Fernando de Noronha"},
            {60, "Bahamas"}, {61, "Franz Josef Land"}, {62, "Barbados"}, {63, "French Guiana"},
            {64, "Bermuda"}, {65, "British Virgin Is."}, {66, "Belize"}, {69, "Cayman Is."},
            {70, "Cuba"}, {71, "Galapagos Is."}, {72, "Dominican Republic"}, {74, "El Salvador"},
            {75, "Georgia"}, {76, "Guatemala"}, {77, "Grenada"}, {78, "Haiti"},
            {79, "Guadeloupe"}, {80, "Honduras"}, {82, "Jamaica"}, {84, "Martinique"},
            {86, "Nicaragua"}, {88, "Panama"}, {89, "Turks & Caicos Is."}, {90, "Trinidad & Tobago"},
            {91, "Aruba"}, {94, "Antigua & Barbuda"}, {95, "Dominica"}, {96, "Montserrat"},
            {97, "St. Lucia"}, {98, "St. Vincent"}, {99, "Glorioso Is."}, {100, "Argentina"},
            {103, "Guam"}, {104, "Bolivia"}, {105, "Guantanamo Bay"}, {106, "Guernsey"},
            {107, "Guinea"}, {108, "Brazil"}, {109, "Guinea-Bissau"}, {110, "Hawaii"},
            {111, "Heard I."}, {112, "Chile"}, {114, "Isle of Man"}, {116, "Colombia"},
            {117, "ITU HQ"}, {118, "Jan Mayen"}, {120, "Ecuador"}, {122, "Jersey"},
            {123, "Johnston I."}, {124, "Juan de Nova, Europa"}, {125, "Juan Fernandez Is."}, {126, "Kaliningrad"},
            {129, "Guyana"}, {130, "Kazakhstan"}, {131, "Kerguelen Is."}, {132, "Paraguay"},
            {133, "Kermadec Is."}, {135, "Kyrgyzstan"}, {136, "Peru"}, {137, "Republic of Korea"},
            {138, "Kure I."}, {140, "Suriname"}, {141, "Falkland Is."}, {142, "Lakshadweep Is."},
            {143, "Laos"}, {144, "Uruguay"}, {145, "Latvia"}, {146, "Lithuania"},
            {147, "Lord Howe I."}, {148, "Venezuela"}, {149, "Azores"}, {150, "Australia"},
            {152, "Macao"}, {153, "Macquarie I."}, {157, "Nauru"}, {158, "Vanuatu"},
            {159, "Maldives"}, {160, "Tonga"}, {161, "Malpelo I."}, {162, "New Caledonia"},
            {163, "Papua New Guinea"}, {165, "Mauritius"}, {166, "Mariana Is."}, {167, "Market Reef"},
            {168, "Marshall Is."}, {169, "Mayotte"}, {170, "New Zealand"}, {171, "Mellish Reef"},
            {172, "Pitcairn I."}, {173, "Micronesia"}, {174, "Midway I."}, {175, "French Polynesia"},
            {176, "Fiji"}, {177, "Minami Torishima"}, {179, "Moldova"}, {180, "Mount Athos"},
            {181, "Mozambique"}, {182, "Navassa I."}, {185, "Solomon Is."}, {187, "Niger"},
            {188, "Niue"}, {189, "Norfolk I."}, {190, "Samoa"}, {191, "North Cook Is."},
            {192, "Ogasawara"}, {195, "Annobon I."}, {197, "Palmyra & Jarvis Is."}, {199, "Peter 1 I."},
            {201, "Prince Edward & Marion Is."}, {202, "Puerto Rico"}, {203, "Andorra"}, {204, "Revillagigedo"},
            {205, "Ascension I."}, {206, "Austria"}, {207, "Rodrigues I."}, {209, "Belgium"},
            {211, "Sable I."}, {212, "Bulgaria"}, {213, "Saint Martin"}, {214, "Corsica"},
            {215, "Cyprus"}, {216, "San Andres & Providencia"}, {217, "San Felix & San Ambrosio"}, {219, "Sao Tome & Principe"},
            {221, "Denmark"}, {222, "Faroe Is."}, {223, "England"}, {224, "Finland"},
            {225, "Sardinia"}, {227, "France"}, {230, "Fed. Rep. of Germany"}, {232, "Somalia"},
            {233, "Gibraltar"}, {234, "South Cook Is."}, {235, "South Georgia I."}, {236, "Greece"},
            {237, "Greenland"}, {238, "South Orkney Is."}, {239, "Hungary"}, {240, "South Sandwich Is."},
            {241, "South Shetland Is."}, {242, "Iceland"}, {245, "Ireland"}, {246, "Sov. Mil. Order of Malta"},
            {247, "Spratly Is."}, {248, "Italy"}, {249, "St. Kitts & Nevis"}, {250, "St. Helena"},
            {251, "Liechtenstein"}, {252, "St. Paul I."}, {253, "St. Peter & St. Paul Rocks"}, {254, "Luxembourg"},
            {256, "Madeira Is."}, {257, "Malta"}, {259, "Svalbard"}, {260, "Monaco"},
            {262, "Tajikistan"}, {263, "Netherlands"}, {265, "Northern Ireland"}, {266, "Norway"},
            {269, "Poland"}, {270, "Tokelau Is."}, {272, "Portugal"}, {273, "Trindade & Martim Vaz Is."},
            {274, "Tristan da Cunha & Gough I."}, {275, "Romania"}, {276, "Tromelin I."}, {277, "St. Pierre & Miquelon"},
            {278, "San Marino"}, {279, "Scotland"}, {280, "Turkmenistan"}, {281, "Spain"},
            {282, "Tuvalu"}, {283, "UK Base Areas on Cyprus"}, {284, "Sweden"}, {285, "US Virgin Is."},
            {286, "Uganda"}, {287, "Switzerland"}, {288, "Ukraine"}, {289, "United Nations HQ"},
            {291, "United States of America"}, {292, "Uzbekistan"}, {293, "Viet Nam"}, {294, "Wales"},
            {295, "Vatican"}, {296, "Serbia"}, {297, "Wake I."}, {298, "Wallis & Futuna Is."},
            {299, "West Malaysia"}, {301, "W. Kiribati (Gilbert Is.)"}, {302, "Western Sahara"}, {303, "Willis I."},
            {304, "Bahrain"}, {305, "Bangladesh"}, {306, "Bhutan"}, {308, "Costa Rica"},
            {309, "Myanmar"}, {312, "Cambodia"}, {315, "Sri Lanka"}, {318, "China"},
            {321, "Hong Kong"}, {324, "India"}, {327, "Indonesia"}, {330, "Iran"},
            {333, "Iraq"}, {336, "Israel"}, {339, "Japan"}, {342, "Jordan"},
            {344, "DPR of Korea"}, {345, "Brunei Darussalam"}, {348, "Kuwait"}, {354, "Lebanon"},
            {363, "Mongolia"}, {369, "Nepal"}, {370, "Oman"}, {372, "Pakistan"},
            {375, "Philippines"}, {376, "Qatar"}, {378, "Saudi Arabia"}, {379, "Seychelles"},
            {381, "Singapore"}, {382, "Djibouti"}, {384, "Syria"}, {386, "Taiwan"},
            {387, "Thailand"}, {390, "Turkey"}, {391, "United Arab Emirates"}, {400, "Algeria"},
            {401, "Angola"}, {402, "Botswana"}, {404, "Burundi"}, {406, "Cameroon"},
            {408, "Central Africa"}, {409, "Cape Verde"}, {410, "Chad"}, {411, "Comoros"},
            {412, "Republic of the Congo"}, {414, "Dem. Rep. of the Congo"}, {416, "Benin"}, {420, "Gabon"},
            {422, "The Gambia"}, {424, "Ghana"}, {428, "Cote d'Ivoire"}, {430, "Kenya"},
            {432, "Lesotho"}, {434, "Liberia"}, {436, "Libya"}, {438, "Madagascar"},
            {440, "Malawi"}, {442, "Mali"}, {444, "Mauritania"}, {446, "Morocco"},
            {450, "Nigeria"}, {452, "Zimbabwe"}, {453, "Reunion I."}, {454, "Rwanda"},
            {456, "Senegal"}, {458, "Sierra Leone"}, {460, "Rotuma I."}, {462, "South Africa"},
            {464, "Namibia"}, {466, "Sudan"}, {468, "Eswatini"}, {470, "Tanzania"},
            {474, "Tunisia"}, {478, "Egypt"}, {480, "Burkina Faso"}, {482, "Zambia"},
            {483, "Togo"}, {489, "Conway Reef"}, {490, "Banaba I."}, {492, "Yemen"},
            {497, "Croatia"}, {499, "Slovenia"}, {501, "Bosnia-Herzegovina"}, {502, "North Macedonia"},
            {503, "Czech Republic"}, {504, "Slovak Republic"}, {505, "Pratas I."}, {506, "Scarborough Reef"},
            {507, "Temotu Province"}, {508, "Austral I."}, {509, "Marquesas Is."}, {510, "Palestine"},
            {511, "Timor-Leste"}, {512, "Chesterfield Is."}, {513, "Ducie I."}, {514, "Montenegro"},
            {515, "Swains I."}, {516, "Saint Barthelemy"}, {517, "Curacao"}, {518, "Sint Maarten"},
            {519, "Saba & St. Eustatius"}, {520, "Bonaire"}, {521, "South Sudan"}, {522, "Republic of Kosovo"},
        };
    }
}
