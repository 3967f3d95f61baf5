using System;

namespace JTAlertV2.Core
{
    /// <summary>
    /// Constants
    /// </summary>
    public static class Constants
    {
        public const string AppName = "JTAlertV2";
        /// <summary>
        /// Publisher and subscriber defaults are adjacent ports, 51501 and 51502.
        /// </summary>
        public const int DefaultProxyPublisherPort = 51501;
        public const int DefaultProxySubscriberPort = 51502;
        public const string HamSpotsIP = "203.0.113.10";
        public const string UpdatesUrl = "https://updates.example/php/getUpdatesV7.php";
        public const string OnlineCallUrl = "https://spots.example/php/chk1.php";
        public const string OnlineCallsUrl = "https://spots.example/php/chkEx.php";
        public const int MaxInstances = 15;
        /// <summary>
        /// Declared as a double, so it can be compared directly with fractional minute values.
        /// </summary>
        public const double WsjtxReplyDataAgeLimitMinutes = 15;
        public const int MaxDTSamples = 50;
        /// <summary>
        /// The pairs here are 59621/59622 and 59631/59632; text messages and spots follow the same
        /// pattern from 59603 and 59605.
        /// </summary>
        public const int DefaultBandDataPort1 = 59621;
        public const int DefaultBandDataPort2 = 59622;
        public const int DefaultBandDataPort3 = 59631;
        public const int DefaultBandDataPort4 = 59632;
        public const int DefaultTextMessagesPort1 = 59603;
        public const int DefaultTextMessagesPort2 = 59604;
        public const int DefaultTextMessagesPort3 = 59613;
        public const int DefaultTextMessagesPort4 = 59614;
        public const int DefaultHamSpotsPort1 = 59605;
        public const int DefaultHamSpotsPort2 = 59606;
        public const int DefaultHamSpotsPort3 = 59615;
        public const int DefaultHamSpotsPort4 = 59616;
        /// <summary>
        /// The XML lookup is offered over both plain HTTP and HTTPS; the other endpoints have a
        /// single address each.
        /// </summary>
        public const string QrzXmlHttpUrl = "http://xmldata.qrz.com/xml/current/";
        public const string QrzXmlHttpsUrl = "https://xmldata.qrz.com/xml/current/";
        public const string HamQthXmlUrl = "https://www.hamqth.com/xml.php";
        public const string QrzLogUrl = "http://logbook.qrz.com/api";
        public const string ClubLogUrl = "https://clublog.org/realtime.php";
        public const string EqslLogUrl = "http://www.eqsl.cc/qslcard/importADIF.cfm";
        public const string HamQthLogUrl = "https://www.hamqth.com/qso_realtime.php";
        public const string HrdLogUrl = "http://robot.hrdlog.net/NewEntry.aspx";
        public const string ClubLogApi = "YOUR_CLUBLOG_API_KEY";

        /// <summary>
        /// Unlike the const members, this static field is evaluated once, when the class is first
        /// initialized. Its end year comes from the UTC clock at that moment. It is not readonly,
        /// so it can be reassigned.
        /// </summary>
        public static string AppCopyright = $"{(char)'\u00A9'} 2011 - {DateTime.UtcNow.Year}, Example Author, All Rights Reserved.";
    }
}
