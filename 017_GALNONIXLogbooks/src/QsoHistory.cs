/*
 * Holds a per-callsign summary of logged contacts, returned by ILogbook.QsoHistory. Mode holds
 * counters by mode and Band holds the same counters for each of thirteen bands. BandsWorked and
 * BandsConfirmed hold sets of band names, split by entity kind (callsign, DXCC, state, continent,
 * CQ zone) and then by mode. Nothing here fills these objects; a logbook implementation builds one
 * and sets its properties.
 */
using GALNONIX.Common;
using System.Collections.Generic;

namespace GALNONIX.Logbooks
{
    public class QsoHistory
    {
        /// <summary>
        /// These four fields stay null until assigned, because the constructor does not create
        /// them, so a caller must set Mode, Band, BandsWorked and BandsConfirmed before reading
        /// into them.
        /// </summary>
        private ModeCounts mode;
        private BandModeCounts band;
        private EntityModeBandList bandsWorked;
        private EntityModeBandList bandsConfirmed;

        public QsoHistory() { }

        public ModeCounts Mode { get => mode; set => mode = value; }
        public BandModeCounts Band { get => band; set => band = value; }
        public EntityModeBandList BandsWorked { get => bandsWorked; set => bandsWorked = value; }
        public EntityModeBandList BandsConfirmed { get => bandsConfirmed; set => bandsConfirmed = value; }

        /// <summary>
        /// Each of the thirteen band slots, B160 down to B2, is created when the object is built,
        /// with all counters at zero, so a new instance can be incremented without null checks.
        /// </summary>
        public class BandModeCounts
        {
            private ModeCounts b160 = new ModeCounts();
            private ModeCounts b80 = new ModeCounts();
            private ModeCounts b60 = new ModeCounts();
            private ModeCounts b40 = new ModeCounts();
            private ModeCounts b30 = new ModeCounts();
            private ModeCounts b20 = new ModeCounts();
            private ModeCounts b17 = new ModeCounts();
            private ModeCounts b15 = new ModeCounts();
            private ModeCounts b12 = new ModeCounts();
            private ModeCounts b10 = new ModeCounts();
            private ModeCounts b6 = new ModeCounts();
            private ModeCounts b4 = new ModeCounts();
            private ModeCounts b2 = new ModeCounts();

            public ModeCounts B160 { get => b160; set => b160 = value; }
            public ModeCounts B80 { get => b80; set => b80 = value; }
            public ModeCounts B60 { get => b60; set => b60 = value; }
            public ModeCounts B40 { get => b40; set => b40 = value; }
            public ModeCounts B30 { get => b30; set => b30 = value; }
            public ModeCounts B20 { get => b20; set => b20 = value; }
            public ModeCounts B17 { get => b17; set => b17 = value; }
            public ModeCounts B15 { get => b15; set => b15 = value; }
            public ModeCounts B12 { get => b12; set => b12 = value; }
            public ModeCounts B10 { get => b10; set => b10 = value; }
            public ModeCounts B6 { get => b6; set => b6 = value; }
            public ModeCounts B4 { get => b4; set => b4 = value; }
            public ModeCounts B2 { get => b2; set => b2 = value; }
        }

        /// <summary>
        /// Five counters that start at zero; no code here links Any or Digital to the three
        /// specific modes, so any consistency between them is up to whoever fills them.
        /// </summary>
        public class ModeCounts
        {
            private long any;
            private long digital;
            private long jt9;
            private long jt65;
            private long msk144;

            public long Any { get => any; set => any = value; }
            public long Digital { get => digital; set => digital = value; }
            public long JT9 { get => jt9; set => jt9 = value; }
            public long JT65 { get => jt65; set => jt65 = value; }
            public long MSK144 { get => msk144; set => msk144 = value; }
        }

        /// <summary>
        /// Unlike ModeBandList, the five entity slots start null and must be assigned before use.
        /// </summary>
        public class EntityModeBandList
        {
            private ModeBandList callsign;
            private ModeBandList dxcc;
            private ModeBandList state;
            private ModeBandList continent;
            private ModeBandList cqZone;

            public ModeBandList Callsign { get => callsign; set => callsign = value; }
            public ModeBandList Dxcc { get => dxcc; set => dxcc = value; }
            public ModeBandList State { get => state; set => state = value; }
            public ModeBandList Continent { get => continent; set => continent = value; }
            public ModeBandList CqZone { get => cqZone; set => cqZone = value; }
        }

        public class ModeBandList
        {
            /// <summary>
            /// Each set starts empty and uses the default string comparer, so matching is
            /// case-sensitive: "20M" and "20m" count as two entries, while adding an existing entry
            /// leaves the set unchanged.
            /// </summary>
            private HashSet<string> any = new HashSet<string>();
            private HashSet<string> digital = new HashSet<string>();
            private HashSet<string> jt9 = new HashSet<string>();
            private HashSet<string> jt65 = new HashSet<string>();
            private HashSet<string> msk144 = new HashSet<string>();

            public HashSet<string> Any { get => any; set => any = value; }
            public HashSet<string> Digital { get => digital; set => digital = value; }
            public HashSet<string> JT9 { get => jt9; set => jt9 = value; }
            public HashSet<string> JT65 { get => jt65; set => jt65 = value; }
            public HashSet<string> MSK144 { get => msk144; set => msk144 = value; }
        }
    }
}
