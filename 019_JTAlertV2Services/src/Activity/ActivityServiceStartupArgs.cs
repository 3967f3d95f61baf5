/*
 * Settings for the activity service, decoded from the Base64 JSON given with the Init command; any
 * property left out keeps the default here.
 */
using JTAlertV2.Core;
using System;

namespace JTAlertV2.Services.Activity
{
    public class ActivityServiceStartupArgs
    {
        public string Callsign { get; set; }
        public string Application { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Conts and Modes are comma-separated lists, and every mode and continent pair is
        /// requested separately.
        /// </summary>
        public string Conts { get; set; } = "ALL";
        public string Modes { get; set; } = "FT8,FT4,JT65,JT9,FST4,Q65";
        public string FileName { get; set; } = "BandData";
        /// <summary>
        /// Interval is in seconds and is multiplied by 1000 for the timer.
        /// </summary>
        public int Interval { get; set; } = 55;
        public string HostIp { get; set; } = "203.0.113.10";
        public int HostPort { get; set; } = 59621;
        public int Timeout { get; set; } = 5;
        public string OutDir { get; set; }
        public bool AutoStart { get; set; }
        public bool Debug { get; set; }
    }
}
