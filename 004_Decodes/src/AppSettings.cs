/*
 * Defines the application's settings tree: AppSettings holds a version, a default marker, a
 * string-keyed alert dictionary and nested option objects for layout, display, child windows,
 * exporting, misc and stats. Every reference-typed member of AppSettings starts as a new instance,
 * so a freshly built object has no null collections or option groups. The nested classes
 * RowFilter, Export, MiscOptions and StatsOptions, plus five enums, set the shape and default
 * values of those groups. None of the types holds logic of its own; they only carry DataContract
 * and Serializable attributes and initial values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Decodes
{
    [DataContract]
#pragma warning disable S2094
    [Serializable]
    public class AppSettings
#pragma warning restore S2094
    {
        /// <summary>
        /// Being const, the value 1 is copied into any code that references it when that code is
        /// compiled.
        /// </summary>
        public const double Version = 1;

        /// <summary>
        /// Per-instance version, initialised from Version (1); unlike the constant it is settable,
        /// so an instance may hold a value other than the current Version.
        /// </summary>
        public double VersionValue { get; set; } = Version;

        /// <summary>
        /// Starts true for every new instance; nothing in this class ever sets it to false.
        /// </summary>
        public bool IsDefault { get; set; } = true;

        /// <summary>
        /// Created empty rather than null, so entries can be added or looked up without a null
        /// check; no comparer is given, so string keys match case-sensitively.
        /// </summary>
        public Dictionary<string, GALNONIX.Common.JTAlertOldV2Lib.AlertsEnabled> AlertsEnabledNew { get; set; } = new Dictionary<string, GALNONIX.Common.JTAlertOldV2Lib.AlertsEnabled>();

        public DecodesHistoryLayout Layout { get; set; } = new DecodesHistoryLayout();

        public DisplayOptions Show { get; set; } = new DisplayOptions();

        public List<GALNONIX.Common.ChildWindow> Children { get; set; } = new List<GALNONIX.Common.ChildWindow>();

        public Export Exporting { get; set; } = new Export();

        public MiscOptions Misc { get; set; } = new MiscOptions();

        public StatsOptions Stats { get; set; } = new StatsOptions();

        /// <summary>
        /// Filter criteria whose defaults are Rows 100, empty strings for the text criteria, a
        /// fresh DecodesDB object for each typed criterion and false for every flag.
        /// </summary>
        [DataContract]
#pragma warning disable S2094
        [Serializable]
        public class RowFilter
#pragma warning restore S2094
        {
            /// <summary>
            /// Default of 100; no range is enforced here, so zero or negative values are kept as
            /// set.
            /// </summary>
            public int Rows { get; set; } = 100;

            public string Instance { get; set; } = string.Empty;

            public DecodesDB.Source Source { get; set; } = new DecodesDB.Source();

            public DecodesDB.Band Band { get; set; } = new DecodesDB.Band();

            public DecodesDB.Mode Mode { get; set; } = new DecodesDB.Mode();

            public DecodesDB.DxccCountry Dxcc { get; set; } = new DecodesDB.DxccCountry();

            public DecodesDB.State State { get; set; } = new DecodesDB.State();

            public string Callsign { get; set; } = string.Empty;

            public string Continent { get; set; } = string.Empty;

            public string Grid { get; set; } = string.Empty;

            public string Prefix { get; set; } = string.Empty;

            public string CqZone { get; set; } = string.Empty;

            public DecodesDB.Cnty Cnty { get; set; } = new DecodesDB.Cnty();

            public bool HideB4 { get; set; } = false;

            public bool ShowOnlyAlerts { get; set; } = false;

            public bool HideNotLotw { get; set; } = false;

            public bool HideNotEqsl { get; set; } = false;

            public bool ShowDxcc { get; set; } = false;

            public bool ShowState { get; set; } = false;

            public bool ShowContinent { get; set; } = false;

            public bool ShowGrid { get; set; } = false;

            public bool ShowPrefix { get; set; } = false;

            public bool ShowCQZone { get; set; } = false;

            public bool ShowMarathon { get; set; } = false;

            public bool ShowOnlyCQ { get; set; } = false;

            public bool HideIgnored { get; set; } = false;
        }

        [DataContract]
#pragma warning disable S2094
        [Serializable]
        public class Export
#pragma warning restore S2094
        {
            /// <summary>
            /// Defaults to Adi; Dir has no initialiser, so it stays null until assigned, while
            /// Header starts true and Footer false.
            /// </summary>
            public ExportType Type { get; set; } = ExportType.Adi;

            public string Dir { get; set; }

            public bool Header { get; set; } = true;

            public bool Footer { get; set; }
        }

        [DataContract]
#pragma warning disable S2094
        [Serializable]
        public class MiscOptions
#pragma warning restore S2094
        {
            /// <summary>
            /// Default is Clear, not None, even though None is the first member and therefore the
            /// enum's zero value.
            /// </summary>
            public DbTrimType DbTrimType { get; set; } = DbTrimType.Clear;
        }

        [DataContract]
#pragma warning disable S2094
        [Serializable]
        public class StatsOptions
#pragma warning restore S2094
        {
            /// <summary>
            /// All four section flags start true, and Visible starts as a new StatsVisibleOptions.
            /// </summary>
            public bool TotalExpanded { get; set; } = true;

            public bool FilteredExpanded { get; set; } = true;

            public bool TodayExpanded { get; set; } = true;

            public bool YesterdayExpanded { get; set; } = true;

            public StatsVisibleOptions Visible { get; set; } = new StatsVisibleOptions();
        }

        /// <summary>
        /// These enums number their members implicitly from 0 in declaration order, e.g.
        /// RowColorType.TimePeriod is 2 and DbTrimType.Archive is 3, so reordering members changes
        /// their numeric values.
        /// </summary>
        public enum RowColorType
        {
            None,
            Alternating,
            TimePeriod
        }

        public enum DbTrimType
        {
            None,
            Clear,
            Delete,
            Archive
        }

        public enum DistanceType
        {
            Km,
            Mile
        }

        /// <summary>
        /// Hz, KHz, MHz and GHz map to 0 through 3; the enum only names units and does no
        /// conversion.
        /// </summary>
        public enum FrequencyType
        {
            Hz,
            KHz,
            MHz,
            GHz
        }

        public enum QslIndicator
        {
            Stripe,
            Flag
        }
    }
}
