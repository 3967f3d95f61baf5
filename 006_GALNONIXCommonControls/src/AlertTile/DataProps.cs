/*
 * Holds the values one alert tile shows about a station: callsign, country and region details,
 * zones, distances, bearings, confirmation flags, the decoded text and its time stamp. Each setter
 * compares the new value with the stored one and returns early when they are equal. Otherwise it
 * stores the value and raises DataPropChanged with the DataChange member for that property, so a
 * listener can react to just that change. Nothing is raised when there are no subscribers.
 * DataPropsConverter lets a property grid expand the object while showing an empty summary.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace GALNONIX.CommonControls.AlertTile
{
    [Serializable]
    [TypeConverter(typeof(DataPropsConverter))]
    public class DataProps
    {
        /// <summary>
        /// Callsign through marathon start as null, while the later string fields start empty.
        /// Assigning an empty string to one of the null fields counts as a change and raises the
        /// event.
        /// </summary>
        private string callsign;
        private string country;
        private int level;
        private string signal;
        private string mode;
        private string grid;

        private string continent;
        private string county;
        private string stateCode;
        private string stateName;
        private string prefix;
        private string marathon;

        // Defaults //
        private bool isCq = false;
        private bool isB4 = false;
        private bool isEqsl = false;
        private bool isLotw = false;
        private bool txtMsgOn = false;

        // Events
        public event DataPropsChangedEventHandler DataPropChanged;

        /// <summary>
        /// The two dates are plain strings stored as given; no parsing or format check happens
        /// here.
        /// </summary>
        private string b4Date = string.Empty;
        private string lotwDate = string.Empty;

        /// <summary>
        /// Zones default to zero, so assigning 0 to a fresh object raises no CqZone or ItuZone
        /// event.
        /// </summary>
        private int cqZone = 0;
        private int ituZone = 0;
        /// <summary>
        /// Distances and bearings are held as text, so "090" and "90" count as different values and
        /// swapping one for the other raises the event.
        /// </summary>
        private string distanceSP = string.Empty;
        private string distanceLP = string.Empty;
        private string bearingSP = string.Empty;
        private string bearingLP = string.Empty;

        private string keyword = string.Empty;

        private string decodeText = string.Empty;
        /// <summary>
        /// TimeStamp is a bare int with no unit handling here; like the other int fields, it raises
        /// only when the number differs.
        /// </summary>
        private int timeStamp = 0;
        /// <summary>
        /// Alert is created with the object and is a plain auto-property, so replacing it never
        /// raises DataPropChanged.
        /// </summary>
        public Alert Alert { get; set; } = new Alert();

        public string Callsign
        {
            get { return callsign; }
            set
            {
                // The check uses the raw value before upper-casing. Assigning "k1abc" while
                // "K1ABC" is stored still stores it again and raises Callsign. A null value is
                // ignored while the field is null, and clears a stored callsign otherwise.
                if (callsign == value) { return; }

                callsign = value?.ToUpper();
                DataPropChanged?.Invoke(DataChange.Callsign);
            }
        }

        public string Country
        {
            get { return country; }
            set
            {
                // String comparison is ordinal and case-sensitive. "Italy" replacing "ITALY" is
                // stored and raises Country, because only Callsign changes case.
                if (country == value) { return; }

                country = value;
                DataPropChanged?.Invoke(DataChange.Country);
            }
        }

        public string DecodeText
        {
            get { return decodeText; }
            set
            {
                // Assigning the same decode text twice in a row raises DataChange.DecodeText once,
                // so a listener can't count repeats through this event.
                if (decodeText == value) { return; }

                decodeText = value;
                DataPropChanged?.Invoke(DataChange.DecodeText);
            }
        }

        public int TimeStamp
        {
            get { return timeStamp; }
            set
            {
                if (timeStamp == value) { return; }

                timeStamp = value;
                DataPropChanged?.Invoke(DataChange.TimeStamp);
            }
        }

        public string County
        {
            get { return county; }
            set
            {
                if (county == value) { return; }

                county = value;
                DataPropChanged?.Invoke(DataChange.County);
            }
        }

        public string Signal
        {
            get { return signal; }
            set
            {
                if (signal == value) { return; }

                signal = value;
                DataPropChanged?.Invoke(DataChange.Signal);
            }
        }

        public int Level
        {
            get { return level; }
            set
            {
                if (level == value) { return; }

                level = value;
                DataPropChanged?.Invoke(DataChange.Level);
            }
        }

        public string Mode
        {
            get { return mode; }
            set
            {
                if (mode == value) { return; }

                mode = value;
                DataPropChanged?.Invoke(DataChange.Mode);
            }
        }

        public string Grid
        {
            get { return grid; }
            set
            {
                if (grid == value) { return; }
                grid = value;
                if (DataPropChanged != null) { DataPropChanged(DataChange.Grid); }
            }
        }

        public bool IsCq
        {
            get { return isCq; }
            set
            {
                // Booleans raise only on a real flip: setting true twice raises IsCq once, and
                // setting false on a new object raises nothing.
                if (isCq == value) { return; }

                isCq = value;
                DataPropChanged?.Invoke(DataChange.IsCq);
            }
        }

        public bool IsB4
        {
            get { return isB4; }
            set
            {
                if (isB4 == value) { return; }

                isB4 = value;
                DataPropChanged?.Invoke(DataChange.IsB4);
            }
        }

        /// <summary>
        /// Like the other string setters, null and empty differ. Clearing B4Date with null after
        /// its empty default raises B4Date.
        /// </summary>
        public string B4Date
        {
            get { return b4Date; }
            set
            {
                if (b4Date == value) { return; }

                b4Date = value;
                DataPropChanged?.Invoke(DataChange.B4Date);
            }
        }

        public string Continent
        {
            get { return continent; }
            set
            {
                if (continent == value) { return; }

                continent = value;
                DataPropChanged?.Invoke(DataChange.Continent);
            }
        }

        public string StateCode
        {
            get { return stateCode; }
            set
            {
                if (stateCode == value) { return; }

                stateCode = value;
                DataPropChanged?.Invoke(DataChange.StateCode);
            }
        }

        public string StateName
        {
            get { return stateName; }
            set
            {
                if (stateName == value) { return; }

                stateName = value;
                DataPropChanged?.Invoke(DataChange.StateName);
            }
        }

        public int CqZone
        {
            get { return cqZone; }
            set
            {
                if (cqZone == value) { return; }
                cqZone = value;
                DataPropChanged?.Invoke(DataChange.CqZone);
            }
        }

        public int ItuZone
        {
            get { return ituZone; }
            set
            {
                if (ituZone == value) { return; }
                ituZone = value;
                DataPropChanged?.Invoke(DataChange.ItuZone);
            }
        }

        public string DistanceSP
        {
            get { return distanceSP; }
            set
            {
                if (distanceSP == value) { return; }

                distanceSP = value;
                DataPropChanged?.Invoke(DataChange.DistanceSP);
            }
        }

        public string DistanceLP
        {
            get { return distanceLP; }
            set
            {
                if (distanceLP == value) { return; }

                distanceLP = value;
                DataPropChanged?.Invoke(DataChange.DistanceLP);
            }
        }

        public string BearingSP
        {
            get { return bearingSP; }
            set
            {
                if (bearingSP == value) { return; }

                bearingSP = value;
                DataPropChanged?.Invoke(DataChange.BearingSP);
            }
        }

        public string BearingLP
        {
            get { return bearingLP; }
            set
            {
                if (bearingLP == value) { return; }

                bearingLP = value;
                DataPropChanged?.Invoke(DataChange.BearingLP);
            }
        }

        public bool TxtMsgOn
        {
            get { return txtMsgOn; }
            set
            {
                if (txtMsgOn == value) { return; }

                txtMsgOn = value;
                DataPropChanged?.Invoke(DataChange.TxtMsgOn);
            }
        }

        public bool IsEqsl
        {
            get { return isEqsl; }
            set
            {
                if (isEqsl == value) { return; }

                isEqsl = value;
                DataPropChanged?.Invoke(DataChange.IsEqsl);
            }
        }

        public bool IsLotw
        {
            get { return isLotw; }
            set
            {
                if (isLotw == value) { return; }

                isLotw = value;
                DataPropChanged?.Invoke(DataChange.IsLotw);
            }
        }

        public string LotwDate
        {
            get { return lotwDate; }
            set
            {
                if (lotwDate == value) { return; }

                lotwDate = value;
                DataPropChanged?.Invoke(DataChange.LotwDate);
            }
        }

        public string Keyword
        {
            get { return keyword; }
            set
            {
                if (keyword == value) { return; }

                keyword = value;
                DataPropChanged?.Invoke(DataChange.Keyword);
            }
        }

        public string Prefix
        {
            get { return prefix; }
            set
            {
                if (prefix == value) { return; }

                prefix = value;
                DataPropChanged?.Invoke(DataChange.Prefix);
            }
        }

        public string Marathon
        {
            get { return marathon; }
            set
            {
                if (marathon == value) { return; }

                marathon = value;
                DataPropChanged?.Invoke(DataChange.Marathon);
            }
        }

    }

    /// <summary>
    /// Returning string.Empty for every destination type leaves the collapsed row in a property
    /// grid blank. The base ExpandableObjectConverter still lists the child properties when the row
    /// is expanded.
    /// </summary>
    public class DataPropsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return string.Empty;
        }
    }
}
