/*
 * Holds one on/off switch per alert kind and has no logic of its own. Every flag starts false, so
 * a newly created object has all alerts off until the switches are set.
 */
using System;

namespace GALNONIX.Common.JTAlertOldV2Lib
{
    /// <summary>
    /// Which alerts are switched on for one instance; DecodesLib.AlertRating scores only these.
    /// </summary>
    [Serializable]
    public class AlertsEnabled
    {
        public bool AlertWantedCall { get; set; }
        public bool AlertWantedDxcc { get; set; }
        public bool AlertWantedCont { get; set; }
        public bool AlertWantedState { get; set; }
        public bool AlertWantedProvince { get; set; }
        public bool AlertWantedPrefix { get; set; }
        public bool AlertWantedGrid { get; set; }
        public bool AlertWantedCQZone { get; set; }
        public bool AlertWantedITUZone { get; set; }
        public bool AlertWantedCnty { get; set; }
        public bool AlertWantedMarathon { get; set; }
        public bool AlertDirectedCQ { get; set; }
    }
}
