/*
 * Keeps the filter settings for a decode history view and turns them into one SQL text stored in
 * Query, plus a short readable summary. Nine values (callsign, continent, grid, prefix, CQ zone,
 * ITU zone, Dxcc, Cnty, State) are mutually exclusive: setting any of them to a non-empty value
 * clears the other eight through their backing fields and records the active one in FilterColumn.
 * The remaining settings each add an independent AND condition. Callers change properties, then
 * call Apply or a Clear method with constructQuery set; ConstructQueryNew builds the select, where
 * and order parts and raises QueryChanged. Status reads the same settings to build Description.
 */
#region Using Directives

using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

using static Decodes.DecodesDB;

using GALNONIX.Common;
using static GALNONIX.Common.DecodesLib;
using GALNONIX.Common.JTAlertOldV2Lib;
using GALNONIX.Common.Strings;
#endregion

namespace Decodes
{
    [Serializable]
    [DataContract]
    public class DecodesHistoryFilter
    {
        public bool AllowQueryChanged { get; set; } = true;

        /// <summary>
        /// Keyed by instance name. When EnabledAlertsOnly and ShowOnlyAlerts are both set,
        /// ConstructQueryNew builds one SELECT block for each entry whose value is not null. The
        /// where part then indexes this dictionary with that same name.
        /// </summary>
        public Dictionary<string, AlertsEnabled> AlertsEnabledNew { get => alertsEnabledNew; set { if (value != alertsEnabledNew) { alertsEnabledNew = value; } } }
        private Dictionary<string, AlertsEnabled> alertsEnabledNew = new Dictionary<string, AlertsEnabled>();

        public Band Band { get; set; } = new Band();

        /// <summary>
        /// An Id above zero adds a data.cq_id condition to the query and a "CQ name" entry to the
        /// status text.
        /// </summary>
        public CQ CQ { get; set; } = new CQ();
        private CQ cq = new CQ();

        /// <summary>
        /// A non-empty value first wipes all exclusive filters and then is stored, so two of them
        /// never combine. An empty value is stored without touching FilterColumn, so FilterColumn
        /// can go on naming a column that is now empty. Example: Callsign = "K1ABC" then Grid =
        /// "FN42" leaves callsign empty and FilterColumn set to Grid.
        /// </summary>
        public string Callsign
        {
            get
            {
                return callsign;
            }
            set
            {
                if (value != callsign)
                {
                    if (value != string.Empty)
                    {
                        ResetMutuallyExclusiveValues();
                        FilterColumn = FilterColumn.Callsign;
                    }
                    callsign = value;
                }
            }
        }
        private string callsign = string.Empty;

        /// <summary>
        /// Follows the same exclusive rule, triggered by a non-empty Code. A null value throws when
        /// value.Code is read.
        /// </summary>
        public Cnty Cnty { get => cnty; set { if (value != cnty) { if (value.Code != string.Empty) { ResetMutuallyExclusiveValues(); FilterColumn = FilterColumn.Cnty; } cnty = value; } } }
        private Cnty cnty = new Cnty();

        /// <summary>
        /// Follows the same exclusive rule as Callsign: an empty string only stores the value.
        /// </summary>
        public string Continent { get => continent; set { if (value != continent) { if (value != string.Empty) { ResetMutuallyExclusiveValues(); FilterColumn = FilterColumn.Continent; } continent = value; } } }
        private string continent = string.Empty;

        /// <summary>
        /// Zero means unset, so setting 0 stores it without clearing the others or changing
        /// FilterColumn.
        /// </summary>
        public int CqZone { get => cqzone; set { if (value != cqzone) { if (value != 0) { ResetMutuallyExclusiveValues(); FilterColumn = FilterColumn.CqZone; } cqzone = value; } } }
        private int cqzone;

        /// <summary>
        /// Follows the same exclusive rule as CqZone, with 0 meaning unset.
        /// </summary>
        public int ItuZone
        {
            get => ituzone;

            set 
                { 
                    if (value != ituzone) 
                    { 
                        if (value != 0) 
                        { 
                            ResetMutuallyExclusiveValues(); 
                            FilterColumn = FilterColumn.ItuZone; 
                        } 
                        ituzone = value; 
                    } 
                }
        }

        private int ituzone;
        /// <summary>
        /// An Id other than 0 triggers the exclusive reset; the where part and Status only use Dxcc
        /// when Id is above or unequal to zero respectively.
        /// </summary>
        public DxccCountry Dxcc { get => dxcc; set { if (value != dxcc) { if (value.Id != 0) { ResetMutuallyExclusiveValues(); FilterColumn = FilterColumn.Dxcc; } dxcc = value; } } }
        private DxccCountry dxcc = new DxccCountry();

        /// <summary>
        /// Only has an effect together with ShowOnlyAlerts. It then switches the query to one UNION
        /// ALL block per instance, each limited to that instance's enabled alert bits.
        /// </summary>
        public bool EnabledAlertsOnly { get; set; } = false;

        /// <summary>
        /// Chooses which exclusive value Status and ConstructQueryWherePart read. If that value is
        /// empty or zero, both fall through and use no column filter.
        /// </summary>
        public FilterColumn FilterColumn { get; set; }

        public string Grid
        {
            get
            {
                return grid;
            }
            set
            {
                if (value != grid)
                {
                    if (value != string.Empty)
                    {
                        ResetMutuallyExclusiveValues();
                        FilterColumn = FilterColumn.Grid;
                    }
                    grid = value;
                }
            }
        }
        private string grid = string.Empty;

        public bool HideB4 { get; set; }
        public bool HideIgnored { get; set; }
        /// <summary>
        /// Each id in these sets adds its own AND NOT clause. HiddenContinents holds ids that are
        /// turned into continent codes through DecodesDB.ContCode.
        /// </summary>
        public HashSet<int> HiddenCallsigns { get; set; } = new HashSet<int>();
        public HashSet<int> HiddenContinents { get; set; } = new HashSet<int>();
        public HashSet<int> HiddenDxccs { get; set; } = new HashSet<int>();
        public HashSet<int> HiddenSources { get; set; } = new HashSet<int>();
        public HashSet<int> HiddenStates { get; set; } = new HashSet<int>();
        public bool HideNotEqsl { get; set; }

        public bool HideNotLotw { get; set; }

        public string Prefix
        {
            get
            {
                return prefix;
            }
            set
            {
                if (value != prefix)
                {
                    if (value != string.Empty)
                    {
                        ResetMutuallyExclusiveValues();
                        FilterColumn = FilterColumn.Prefix;
                    }
                    prefix = value;
                }
            }
        }
        private string prefix = string.Empty;

        /// <summary>
        /// Adds an OR group over the status alert bits. With EnabledAlertsOnly it uses each
        /// instance's enabled flags instead of every bit.
        /// </summary>
        public bool ShowOnlyAlerts { get; set; }

        /// <summary>
        /// Adds the condition cq_id &gt; 0 to the query.
        /// </summary>
        public bool ShowOnlyCQ { get; set; }

        public DecodesDB.State State
        {
            get
            {
                return state;
            }
            set
            {
                if (value != state)
                {
                    if (value.Code != string.Empty)
                    {
                        ResetMutuallyExclusiveValues();
                        FilterColumn = FilterColumn.State;
                    }
                    state = value;
                }
            }
        }
        private State state = new State();

        /// <summary>
        /// Overwritten on every Status call.
        /// </summary>
        public string Description { get; set; } = string.Empty;


        public Mode Mode { get; set; } = new Mode();
        /// <summary>
        /// Used as the LIMIT by ConstructQueryNew. The constructor's default query always uses 100.
        /// </summary>
        public int Rows { get; set; } = 100;
        public Source Source { get; set; } = new Source();
        /// <summary>
        /// Zero means no time cut. Any other value keeps only rows with data.tstamp above it, but
        /// only while no exclusive column filter replaces that base condition.
        /// </summary>
        public long TempClearTimeStamp { get; set; }

        /// <summary>
        /// Keeps subscribers out of binary serialization of the filter.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler QueryChanged;

        /// <summary>
        /// Left out of XmlSerializer output, because Query is rebuilt from the other settings.
        /// </summary>
        [XmlIgnore]
        public string Query { get; set; } = string.Empty;

        #region Constructor

        /// <summary>
        /// Starts with the unfiltered default query (no WHERE, LIMIT 100). QueryChanged is not
        /// raised here.
        /// </summary>
        public DecodesHistoryFilter()
        {
            TempClearTimeStamp = 0;
            Query = ConstructDefaultQuery();
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Builds select plus order with the default 100 rows, so the result matches all rows,
        /// newest first.
        /// </summary>
        public static string ConstructDefaultQuery()
        {
            StringBuilder sb = new StringBuilder();
            ConstructQuerySelectPart(ref sb);
            return sb.ToString() + Environment.NewLine + ConstructQueryOrderPart();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Sorts newest first by rowid and caps the count. Example: rows 100 gives "ORDER BY rowid
        /// DESC LIMIT 100;".
        /// </summary>
        private static string ConstructQueryOrderPart(int rows = 100)
        {
            string strQrderPart = string.Format($"ORDER BY rowid DESC LIMIT {rows};");
            return strQrderPart;
        }

        /// <summary>
        /// All joins are INNER, so a data row missing any matching call, cq, instance, dxcc, state,
        /// band or mode row never appears. The aliases call, state, instance and dxccid are
        /// referenced by the where part, so renaming them here breaks it.
        /// </summary>
        private static void ConstructQuerySelectPart(ref StringBuilder sb)
        {
            sb.AppendLine("SELECT data.rowid AS rowid, band.name AS band, mode.name AS mode, dxcc.id AS dxccid, dxcc.name AS dxccname, state.code AS statecode, state.name AS statename, cq.name AS cqtype, instance.name AS instancename, data.*, call.* FROM main.data AS data ");

            sb.AppendLine("INNER JOIN main.call AS call ON (data.call_id = call.id) ");

            sb.AppendLine("INNER JOIN main.cq AS cq ON (data.cq_id = cq.id) ");

            sb.AppendLine("INNER JOIN main.instance AS instance ON (data.instance_id = instance.id) ");

            sb.AppendLine("INNER JOIN lookup.dxcc AS dxcc ON (call.dxcc_id = dxcc.id) ");

            sb.AppendLine("INNER JOIN lookup.state AS state ON (call.state_id = state.id) ");

            sb.AppendLine("INNER JOIN lookup.band AS band ON (data.band_id = band.id) ");

            sb.AppendLine("INNER JOIN lookup.mode AS mode ON (data.mode_id = mode.id) ");
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, for example
        /// O'X becomes O''X. A null value gives null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value?.Replace("'", "''");
        }

        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds Query from the current settings and raises QueryChanged.
        /// </summary>
        public void Apply([CallerMemberName] string src = "")
        {
            ConstructQueryNew("Apply() : " + src);
        }

        /// <summary>
        /// Clears the source, band and mode choices. The query is rebuilt only when constructQuery
        /// is true.
        /// </summary>
        public void ClearGroup2(bool constructQuery = false, [CallerMemberName] string src = "")
        {
            Source.Clear();
            Band.Clear();
            Mode.Clear();
            if (constructQuery)
            {
                ConstructQueryNew("ClearGroup2() : " + src);
            }
        }

        /// <summary>
        /// Clears every exclusive value. Empty values skip the reset branch, so FilterColumn keeps
        /// its old setting but the query and status then ignore it.
        /// </summary>
        public void ClearGroup3(bool constructQuery = false, [CallerMemberName] string src = "")
        {
            Dxcc.Clear();
            State.Clear();
            Cnty.Clear();
            CqZone = 0;
            ItuZone = 0;
            Callsign = string.Empty;
            Continent = string.Empty;
            Grid = string.Empty;
            Prefix = string.Empty;
            if (constructQuery)
            {
                ConstructQueryNew("ClearGroup3() : " + src);
            }
        }

        public bool Load(FileInfo file)
        {
            return true;
        }

        public bool Save(FileInfo file)
        {
            return true;
        }

        /// <summary>
        /// Builds the text in three parts: sFilter (CQ, source, band, mode and the show-only
        /// flags), sFiltered (the single exclusive value) and sHidden. Example: Callsign "K1ABC",
        /// band "20m", HideB4 and two hidden DXCCs gives "K1ABC, 20m, Hide (B4,Dxcc+)". Description
        /// is stored as a side effect.
        /// </summary>
        public string Status()
        {
            string sFiltered = string.Empty;
            string sFilter = string.Empty;
            string sHidden = string.Empty;
            if (CQ.Id > 0)
            {
                sFilter = "CQ " + CQ.Name + ", ";
            }
            if (Source.Id > 0)
            {
                sFilter += Source.Name + ", ";
            }
            if (Band.Id > 0)
            {
                sFilter += Band.Name + ", ";
            }
            if (Mode.Id > 0)
            {
                sFilter += Mode.Name + ", ";
            }

            // Only the column named by FilterColumn is shown. Zones and prefix get "CQZ ", "ITU "
            // or "PFX " tags so bare numbers stay readable.
            switch (FilterColumn)
            {
                case FilterColumn.Callsign:
                
                    if (Callsign != string.Empty)
                    {
                        sFiltered = Callsign;
                    }
                    break;

                case FilterColumn.Dxcc:
                    if (Dxcc.Id != 0)
                    {
                        sFiltered = Dxcc.Name;
                    }
                    break;

                case FilterColumn.State:
                    if (State.Code != string.Empty)
                    {
                        sFiltered = State.Code;
                    }
                    break;

                case FilterColumn.Cnty:
                    if (Cnty.Id != 0)
                    {
                        sFiltered = Cnty.Name;
                    }
                    break;

                case FilterColumn.Continent:
                    if (Continent != string.Empty)
                    {
                        sFiltered = Continent;
                    }
                    break;

                case FilterColumn.Grid:
                    if (Grid != string.Empty)
                    {
                        sFiltered = Grid;
                    }
                    break;

                case FilterColumn.CqZone:
                    if (CqZone > 0)
                    {
                        sFiltered = $"CQZ {CqZone}";
                    }
                    break;

                case FilterColumn.ItuZone:
                    if (ItuZone > 0)
                    {
                        sFiltered = $"ITU {ItuZone}";
                    }
                    break;
                case FilterColumn.Prefix:
                    if (Prefix != string.Empty)
                    {
                        sFiltered = $"PFX {Prefix}";
                    }
                    break;

                case FilterColumn.None:
                default:
                    break;
            }

            // The three checks exclude each other, so at most one show-only label is added.
            if (ShowOnlyCQ && !ShowOnlyAlerts)
            {
                sFilter += "CQ only, ";
            }

            if (ShowOnlyAlerts && !ShowOnlyCQ)
            {
                sFilter += "Alerts only, ";
            }

            if (ShowOnlyCQ && ShowOnlyAlerts)
            {
                sFilter += "CQ && Alerts only, ";
            }

            if (HideB4)
            {
                sHidden += "B4,";
            }

            if (HideNotLotw)
            {
                sHidden += "!Lotw,";
            }

            if (HideNotEqsl)
            {
                sHidden += "!Eqsl,";
            }
            if (HideIgnored)
            {
                sHidden += "Ignored,";
            }

            // One hidden item gives the plain label and two or more add "+". Example: three hidden
            // callsigns give "Call+,".
            int count = HiddenCallsigns.Count;
            if (count > 0)
            {
                sHidden += count == 1 ? "Call," : "Call+,";
            }

            count = HiddenDxccs.Count;
            if (count > 0)
            {
                sHidden += count == 1 ? "Dxcc," : "Dxcc+,";
            }

            count = HiddenContinents.Count;
            if (count > 0)
            {
                sHidden += count == 1 ? "Cont," : "Cont+,";
            }

            count = HiddenStates.Count;
            if (count > 0)
            {
                sHidden += count == 1 ? "State," : "State+,";
            }

            count = HiddenSources.Count;
            if (count > 0)
            {
                sHidden += count == 1 ? "Src," : "Src+,";
            }

            // Strips the trailing ", " that every sFilter entry leaves behind.
            if (!string.IsNullOrWhiteSpace(sFilter))
            {
                sFilter = sFilter.TrimEndString(", ");
            }

            if (!string.IsNullOrWhiteSpace(sHidden))
            {
                sHidden = "Hide (" + sHidden.TrimEndString(",") + ")";
            }

            if (string.IsNullOrWhiteSpace(sFiltered))
            {
                Description = string.IsNullOrWhiteSpace(sFilter) ? string.Empty : $"{sFilter}";
            }
            else
            {
                Description = string.IsNullOrWhiteSpace(sFilter) ? $"{sFiltered}" : $"{sFiltered}, {sFilter}";
            }
            // When sHidden is empty this leaves a trailing ", ", which the final TrimEndString
            // removes. Example: "K1ABC, 20m, " becomes "K1ABC, 20m".
            Description = string.IsNullOrWhiteSpace(Description) ? sHidden : $"{Description}, {sHidden}";

            return Description.TrimEndString(", ");
        }

        /// <summary>
        /// Returns an empty string when nothing is filtered, so callers can hide the label.
        /// </summary>
        public string StatusFull()
        {
            var s = Status();
            return !string.IsNullOrEmpty(s) ? "Filtered : " + s : string.Empty;
        }

        /// <summary>
        /// Raised by ConstructQueryNew after Query has been reassigned. With no subscribers it does
        /// nothing.
        /// </summary>
        protected virtual void OnQueryChanged()
        {
            QueryChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Appends a WHERE clause to sb. The default instance name is used only when the
        /// per-instance alert branch runs.
        /// </summary>
        private void ConstructQueryWherePart(ref StringBuilder sb, string enabledALertsInstanceName = "Default")
        {
            // "1=1" gives the AND clauses below something to attach to when no other condition
            // exists.
            string strWherePart = TempClearTimeStamp == 0 ? "1=1" : $"data.tstamp > {TempClearTimeStamp}" ;

            // A matching exclusive column replaces the base condition entirely, including the
            // timestamp cut. An empty or zero value leaves the base unchanged.
            switch (FilterColumn)
            {
                case FilterColumn.Callsign:
                    if (!string.IsNullOrEmpty(Callsign))
                    {
                        strWherePart = "((data.call_id = call.id) AND call.callsign = '" + SqlEscape(Callsign) + "')";
                    }

                    break;
                case FilterColumn.Dxcc:
                    if (Dxcc.Id > 0)
                    {
                        strWherePart = $"((data.call_id = call.id) AND call.dxcc_id = {Dxcc.Id})";
                    }
                    break;

                case FilterColumn.State:
                    if (!string.IsNullOrEmpty(State.Code))
                    {
                        strWherePart = "((data.call_id = call.id) AND state.code = '" + SqlEscape(State.Code) + "')";
                    }
                    break;

                case FilterColumn.Continent:
                    if (!string.IsNullOrEmpty(Continent))
                    {
                        strWherePart = "((data.call_id = call.id) AND call.cont = '" + SqlEscape(Continent) + "')";
                    }
                    break;

                case FilterColumn.Grid:
                    if (!string.IsNullOrEmpty(Grid))
                    {
                        strWherePart = "((data.call_id = call.id) AND call.grid = '" + SqlEscape(Grid) + "')";
                    }
                    break;

                case FilterColumn.CqZone:
                    if (CqZone > 0)
                    {
                        strWherePart = $"((data.call_id = call.id) AND call.cqz = {CqZone})";
                    }
                    break;

                case FilterColumn.ItuZone:
                    if (ItuZone > 0)
                    {
                        strWherePart = $"((data.call_id = call.id) AND call.ituz = {ItuZone})";
                    }
                    break;
                case FilterColumn.Prefix:
                    if (!string.IsNullOrEmpty(Prefix))
                    {
                        strWherePart = "((data.call_id = call.id) AND call.prefix = '" + SqlEscape(Prefix) + "')";
                    }
                    break;

                case FilterColumn.Cnty:
                    if (Cnty.Id > 0)
                    {
                        strWherePart = $"((data.call_id = call.id) AND call.cnty_id = '{Cnty.Id}')";
                    }
                    break;

                default:
                    break;
            }
            // The exclusive or base condition comes first, and every following line starts with
            // AND.
            sb.AppendLine("WHERE " + strWherePart);
   
            if (CQ.Id > 0)
            {
                sb.AppendLine($" AND (data.cq_id = {CQ.Id})");  //1
            }

            if (Source.Id > 0)
            {
                sb.AppendLine($" AND ([instance_id] = {Source.Id})"); //2
            }

            //Band
            if (Band.Id > 0)
            {
                sb.AppendLine($" AND ([band_id] = {Band.Id})"); //3
            }

            //Mode
            if (Mode.Id > 0)
            {
                sb.AppendLine($" AND ([mode_id] = {Mode.Id})"); //4
            }

            if (ShowOnlyCQ)
            {
                sb.AppendLine($" AND ([cq_id] > 0)");  //5
            }

            // Each flag test masks status with the bit and compares the result with the bit, so
            // only that bit matters. HideB4 and HideIgnored drop rows that have the bit set.
            if (HideB4)
            {
                sb.AppendLine($" AND NOT (([status] & {(int)AlertType.B4})=={(int)AlertType.B4})"); //6
            }

            if (HideIgnored)
            {
                sb.AppendLine($" AND NOT (([status] & {(int)AlertType.IgnoreCall})=={(int)AlertType.IgnoreCall})");  //7
            }

            // Here the test is not negated: hiding "not LoTW" keeps only rows whose status has the
            // Lotw bit. The same holds for Eqsl below.
            if (HideNotLotw)
            {
                sb.AppendLine($" AND (([status] & {(int)AlertType.Lotw})=={(int)AlertType.Lotw})");  //8
            }

            if (HideNotEqsl)
            {
                sb.AppendLine($" AND (([status] & {(int)AlertType.Eqsl})=={(int)AlertType.Eqsl})");  //9
            }

            // Each id becomes its own AND NOT clause, so n hidden ids add n lines.
            if (HiddenCallsigns.Count > 0)
            {
                foreach (var id in HiddenCallsigns)
                {
                    sb.AppendLine($" AND NOT (data.call_id = {id})");  //10
                }
            }

            if (HiddenSources.Count > 0)
            {
                foreach (var id in HiddenSources)
                {
                    sb.AppendLine($" AND NOT (data.instance_id = {id})"); //11
                }
            }

            if (HiddenDxccs.Count > 0)
            {
                foreach (var id in HiddenDxccs)
                {
                    // Uses the select-list alias dxccid instead of a table column.
                    sb.AppendLine($" AND NOT (dxccid = {id})"); //12
                }
            }

            if (HiddenStates.Count > 0)
            {
                foreach (var id in HiddenStates)
                {
                    sb.AppendLine($" AND NOT (state.id = {id})"); //13
                }
            }

            // Continent ids are stored, but call.cont holds codes, so each id is converted with
            // DecodesDB.ContCode and quoted.
            if (HiddenContinents.Count > 0)
            {
                foreach (var id in HiddenContinents)
                {
                    string code = DecodesDB.ContCode(id);
                    sb.AppendLine($" AND NOT (call.cont = '{SqlEscape(code)}')"); //14
                }
            }

            if (ShowOnlyAlerts)
            {
                if (EnabledAlertsOnly)
                {
                    var instanceName = enabledALertsInstanceName;
                    // Limits this block to the one instance whose alert settings it applies, so
                    // each UNION ALL block covers a different instance.
                    sb.AppendLine(" AND instance.name='"+ SqlEscape(instanceName) + "'");
                    sb.AppendLine(" AND");
                    sb.AppendLine("  (");
                    // A disabled alert yields "1=0" followed by " OR ", which the Replace below
                    // deletes as a whole line.
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.WantedCall, AlertsEnabledNew[instanceName].AlertWantedCall) + " OR ");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Dxcc, AlertsEnabledNew[instanceName].AlertWantedDxcc) + " OR ");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Continent, AlertsEnabledNew[instanceName].AlertWantedCont) + " OR ");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.State, AlertsEnabledNew[instanceName].AlertWantedState) + " OR ");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Province, AlertsEnabledNew[instanceName].AlertWantedProvince) + " OR ");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Prefix, AlertsEnabledNew[instanceName].AlertWantedPrefix) + " OR ");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Grid, AlertsEnabledNew[instanceName].AlertWantedGrid) + " OR ");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.CQZone, AlertsEnabledNew[instanceName].AlertWantedCQZone) + " OR ");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.ITUZone, AlertsEnabledNew[instanceName].AlertWantedITUZone) + " OR ");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Cnty, AlertsEnabledNew[instanceName].AlertWantedCnty) + " OR ");
                    // MarathonDxcc and MarathonZone are both controlled by AlertWantedMarathon.
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.MarathonDxcc, AlertsEnabledNew[instanceName].AlertWantedMarathon) + " OR ");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.MarathonZone, AlertsEnabledNew[instanceName].AlertWantedMarathon));
                    sb.AppendLine("  )");
                }
                else
                {
                    // Without per-instance settings, a row qualifies if any listed alert bit is
                    // set.
                    sb.AppendLine(" AND");
                    sb.AppendLine("  (");
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.WantedCall) + " OR "); //15
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Dxcc) + " OR "); //16
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Continent) + " OR "); //17
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.State) + " OR "); //18
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Province) + " OR "); //19
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Prefix) + " OR "); //20
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Grid) + " OR "); //21
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.CQZone) + " OR "); //22
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.ITUZone) + " OR "); //23
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.Cnty) + " OR "); //24
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.MarathonDxcc) + " OR "); //25
                    sb.AppendLine("  " + SqlStatusBitSet(AlertType.MarathonZone)); //26
                    sb.AppendLine("  )");
                }
                // Example: with AlertWantedGrid false, the grid line "  1=0 OR " plus a newline is
                // removed. The last (MarathonZone) line has no trailing OR, so when disabled it
                // stays as "1=0", which adds nothing to the OR. If all are disabled, only "1=0"
                // remains and that block matches no rows.
                sb.Replace("  1=0 OR " + Environment.NewLine, string.Empty);
            }
        }

        /// <summary>
        /// Returns the constant false "1=0" instead of omitting the term, so the OR chain keeps its
        /// shape until the Replace step removes it.
        /// </summary>
        private static string SqlStatusBitSet(AlertType alertType, bool alertEnabled)
        {
            return alertEnabled ? $"(data.status & {(int)alertType})=={(int)alertType}" : "1=0";
        }

        /// <summary>
        /// Unconditional form used when alerts are not filtered per instance.
        /// </summary>
        private static string SqlStatusBitSet(AlertType alertType)
        {
            return $"(data.status & {(int)alertType})=={(int)alertType}";
        }

        /// <summary>
        /// Rebuilds Query from scratch and then notifies subscribers.
        /// </summary>
        private void ConstructQueryNew([CallerMemberName] string src = "")
        {
            StringBuilder sb = new StringBuilder();
            // Per-instance mode builds one complete SELECT ... WHERE block for each
            // AlertsEnabledNew entry. Each block is followed by "UNION ALL" so the blocks form one
            // compound query.
            if (EnabledAlertsOnly && ShowOnlyAlerts)
            {
                foreach (var aen in AlertsEnabledNew)
                {
                    AlertsEnabled ae = AlertsEnabledNew[aen.Key];
                    // Entries with no settings get no block, which avoids indexing null flags in
                    // the where part.
                    if (ae is null)
                    {
                        continue;
                    }
                    sb.AppendLine();
                    ConstructQuerySelectPart(ref sb);
                    ConstructQueryWherePart(ref sb, aen.Key);
                    sb.Append("UNION ALL");
                }
            }
            else
            {
                ConstructQuerySelectPart(ref sb);
                ConstructQueryWherePart(ref sb);
            }
            // TrimEndString drops the "UNION ALL" left after the last block. ORDER BY and LIMIT
            // Rows are added once, so they apply to the combined result. Example: instances "A"
            // and "B" give two blocks joined by one UNION ALL, sorted newest first.
            Query = sb.ToString().TrimEndString("UNION ALL") + Environment.NewLine + ConstructQueryOrderPart(Rows) + Environment.NewLine;
            
            // Raised after Query is assigned, so handlers read the new text.
            OnQueryChanged();
        }

        /// <summary>
        /// Writes the backing fields directly instead of the setters, so the setters are not
        /// re-entered and FilterColumn is left for the calling setter to assign. Dxcc, Cnty and
        /// State are cleared in place through Clear() on their current objects.
        /// </summary>
        private void ResetMutuallyExclusiveValues([CallerMemberName] string src = "")
        {
            callsign = string.Empty;
            continent = string.Empty;
            grid = string.Empty;
            prefix = string.Empty;
            cqzone = 0;
            ituzone = 0;
            dxcc.Clear();
            cnty.Clear();
            state.Clear();
        }
        #endregion
    }
}
