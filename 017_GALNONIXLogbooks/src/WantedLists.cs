/*
 * Builds the nested store of wanted items. WantedList<T> holds one Bands<T> for each of eight
 * modes, matching the WantedMode values, plus its own WantedListSettings. WantedLists holds nine
 * such lists, one for each WantedType value, and exposes four scan-progress events. Each event
 * raiser passes this instance as the sender and a WantedListScanEventArgs as the payload.
 */
using GALNONIX.Common;
using System;

namespace GALNONIX.Logbooks
{
    public class WantedList<T>
    {
        /// <summary>
        /// Every mode slot gets its own Bands&lt;T&gt; object, so filling one mode never changes
        /// another.
        /// </summary>
        private Bands<T> any = new Bands<T>();
        private Bands<T> digital = new Bands<T>();
        private Bands<T> ft4 = new Bands<T>();
        private Bands<T> ft8 = new Bands<T>();
        private Bands<T> jt65 = new Bands<T>();
        private Bands<T> jt9 = new Bands<T>();
        private Bands<T> msk144 = new Bands<T>();
        private Bands<T> qra64 = new Bands<T>();
        private WantedListSettings settings = new WantedListSettings();

        public WantedList() { }

        /// <summary>
        /// Field initializers run before this body, so Settings already exists here; only the two
        /// descriptions change, and the other settings keep their defaults.
        /// </summary>
        public WantedList(string description, string neededDescription)
        {
            Settings.Description = description;
            Settings.NeededDescription = neededDescription;
        }

        public Bands<T> Any { get => any; set => any = value; }
        public Bands<T> Digital { get => digital; set => digital = value; }
        public Bands<T> FT4 { get => ft4; set => ft4 = value; }
        public Bands<T> FT8 { get => ft8; set => ft8 = value; }
        public Bands<T> JT65 { get => jt65; set => jt65 = value; }
        public Bands<T> JT9 { get => jt9; set => jt9 = value; }
        public Bands<T> MSK144 { get => msk144; set => msk144 = value; }
        public Bands<T> QRA64 { get => qra64; set => qra64 = value; }
        /// <summary>
        /// Assigning a new Settings replaces the descriptions set by the constructor along with
        /// every switch.
        /// </summary>
        public WantedListSettings Settings { get => settings; set => settings = value; }
    }

    public class WantedLists
    {
        /// <summary>
        /// Backing delegates for the four events below; the ScanCompleted event is stored in the
        /// field named completed.
        /// </summary>
        private EventHandler<WantedListScanEventArgs> scanStarted;
        private EventHandler<WantedListScanEventArgs> scanMode;
        private EventHandler<WantedListScanEventArgs> bandScanned;
        private EventHandler<WantedListScanEventArgs> completed;
        /// <summary>
        /// Lists keyed by numbers (CQ zone, DXCC and the two mode-based lists) use int; continent,
        /// county, grid, prefix and state use string.
        /// </summary>
        private WantedList<string> cont = new WantedList<string>("New Continent", "needed continents: ");
        private WantedList<string> cnty = new WantedList<string>("New Counties", "needed counties: ");
        private WantedList<int> cqZone = new WantedList<int>("New CQ Zones", "needed cq zones: ");
        private WantedList<int> dxcc = new WantedList<int>("New DXCCs", "needed dxccs: ");
        private WantedList<string> grid = new WantedList<string>("New Grids", "needed grids: ");
        private WantedList<int> mthONDxcc = new WantedList<int>("New DXCC on Modes", "needed dxccs on: ");
        private WantedList<int> mthOnZone = new WantedList<int>("New CQ Zones on Modes", "needed cq zones on: ");
        private WantedList<string> prefix = new WantedList<string>("New Prefixes", "needed prefixes: ");
        private WantedList<string> state = new WantedList<string>("New States & Provinces", "needed states & provinces: ");

        public WantedLists() { }

        /// <summary>
        /// The explicit accessors add and remove handlers on the named delegate field, which lets
        /// the On* methods below invoke that field directly.
        /// </summary>
        public event EventHandler<WantedListScanEventArgs> ScanStarted
        {
            add { scanStarted += value; }
            remove { scanStarted -= value; }
        }

        public event EventHandler<WantedListScanEventArgs> ScanMode
        {
            add { scanMode += value; }
            remove { scanMode -= value; }
        }

        public event EventHandler<WantedListScanEventArgs> BandScanned
        {
            add { bandScanned += value; }
            remove { bandScanned -= value; }
        }

        public event EventHandler<WantedListScanEventArgs> ScanCompleted
        {
            add { completed += value; }
            remove { completed -= value; }
        }

        public WantedList<string> Cont { get => cont; set => cont = value; }
        public WantedList<string> Cnty { get => cnty; set => cnty = value; }
        public WantedList<int> CqZone { get => cqZone; set => cqZone = value; }
        public WantedList<int> Dxcc { get => dxcc; set => dxcc = value; }
        public WantedList<string> Grid { get => grid; set => grid = value; }
        public WantedList<int> MthonDxcc { get => mthONDxcc; set => mthONDxcc = value; }
        public WantedList<int> MthonZone { get => mthOnZone; set => mthOnZone = value; }
        public WantedList<string> Prefix { get => prefix; set => prefix = value; }
        public WantedList<string> State { get => state; set => state = value; }

        /// <summary>
        /// The null-conditional call makes raising an event with no subscribers do nothing. Being
        /// protected virtual, these raisers can be called or overridden by a derived class, and
        /// each passes this instance as the sender.
        /// </summary>
        protected virtual void OnScanStarted(WantedListScanEventArgs e) { scanStarted?.Invoke(this, e); }
        protected virtual void OnScanCompleted(WantedListScanEventArgs e) { completed?.Invoke(this, e); }
        protected virtual void OnBandScanned(WantedListScanEventArgs e) { bandScanned?.Invoke(this, e); }
        protected virtual void OnScanMode(WantedListScanEventArgs e) { scanMode?.Invoke(this, e); }
    }
}
