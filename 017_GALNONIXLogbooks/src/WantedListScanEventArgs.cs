/*
 * Event payload passed to the WantedLists scan events. It names the wanted type, mode and band
 * being scanned, and gives the new and previous counts, the elapsed milliseconds and a message. It
 * also carries five confirmation flags and the settings object.
 */
using System;

namespace GALNONIX.Logbooks
{
    public class WantedListScanEventArgs : EventArgs
    {
        private long elapsedMilliseconds;
        private WantedType type;
        private WantedMode mode;
        /// <summary>
        /// Band, Message and Settings stay null unless set, while counts and flags start at zero
        /// and false.
        /// </summary>
        private string band;
        private long countNew;
        private long countPrevious;
        private string message;
        private bool enabled;
        /// <summary>
        /// These flags match the ConfirmBy* and ConfirmNoQsl names in WantedListSettings but are
        /// separate values, so changing Settings later does not update them.
        /// </summary>
        private bool byLotw;
        private bool byEqsl;
        private bool byCard;
        private bool byLotwModeMatch;
        private bool byNoQsl;
        private WantedListSettings settings;

        public WantedListScanEventArgs() { }

        public long ElapsedMilliseconds { get => elapsedMilliseconds; set => elapsedMilliseconds = value; }
        public WantedType Type { get => type; set => type = value; }
        public WantedMode Mode { get => mode; set => mode = value; }
        public string Band { get => band; set => band = value; }
        public long CountNew { get => countNew; set => countNew = value; }
        public long CountPrevious { get => countPrevious; set => countPrevious = value; }
        public string Message { get => message; set => message = value; }
        public bool Enabled { get => enabled; set => enabled = value; }
        public bool ByLotw { get => byLotw; set => byLotw = value; }
        public bool ByEqsl { get => byEqsl; set => byEqsl = value; }
        public bool ByCard { get => byCard; set => byCard = value; }
        public bool ByLotwModeMatch { get => byLotwModeMatch; set => byLotwModeMatch = value; }
        public bool ByNoQsl { get => byNoQsl; set => byNoQsl = value; }
        public WantedListSettings Settings { get => settings; set => settings = value; }
    }
}
