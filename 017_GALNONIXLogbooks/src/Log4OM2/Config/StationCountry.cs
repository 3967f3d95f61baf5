/*
 * Describes one country record: prefix, comment, continent, name, zone numbers and zone lists, a
 * Dxcc number, an IARU region, a position, an active flag and a list of prefix entries. All
 * members are unchecked get/set pairs, so the lists stay null, the numbers stay 0 and Active stays
 * false until assigned.
 */
using System.Collections.Generic;

namespace GALNONIX.Logbooks.Log4OM2.Config
{
    public class StationCountry
    {
        private string _arrlPrefix;
        private string _comment;
        private string _continent;
        private string _countryName;
        /// <summary>
        /// The single CqZone and the CqZoneList are stored independently. Setting one never updates
        /// the other, so callers must keep them consistent themselves.
        /// </summary>
        private int _cqZone;
        private List<int> _cqZoneList;
        private int _dxcc;
        /// <summary>
        /// As with the CQ zone, ItuZone and ItuZoneList are unrelated fields that nothing here
        /// keeps in step.
        /// </summary>
        private int _ituZone;
        private int _iaruRegion;
        private List<int> _ituZoneList;
        private double _latitude;
        private double _longitude;
        private bool _active;
        /// <summary>
        /// The element type shares its name with the CountryPrefixList property. Inside a type
        /// argument C# looks up only types, so List&lt;CountryPrefixList&gt; still names the class.
        /// </summary>
        private List<CountryPrefixList> _countryPrefixList;

        public StationCountry()
        {
        }

        public string ArrlPrefix
        {
            get { return _arrlPrefix; }
            set { _arrlPrefix = value; }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        public string Continent
        {
            get { return _continent; }
            set { _continent = value; }
        }

        public string CountryName
        {
            get { return _countryName; }
            set { _countryName = value; }
        }

        public int CqZone
        {
            get { return _cqZone; }
            set { _cqZone = value; }
        }

        public List<int> CqZoneList
        {
            get { return _cqZoneList; }
            set { _cqZoneList = value; }
        }

        public int Dxcc
        {
            get { return _dxcc; }
            set { _dxcc = value; }
        }

        public int ItuZone
        {
            get { return _ituZone; }
            set { _ituZone = value; }
        }

        public int IaruRegion
        {
            get { return _iaruRegion; }
            set { _iaruRegion = value; }
        }

        public List<int> ItuZoneList
        {
            get { return _ituZoneList; }
            set { _ituZoneList = value; }
        }

        public double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        public double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public List<CountryPrefixList> CountryPrefixList
        {
            get { return _countryPrefixList; }
            set { _countryPrefixList = value; }
        }
    }
}
