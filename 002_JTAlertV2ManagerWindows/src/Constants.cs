/*
 * Holds app-wide constants: zoom limits and step, a date display format, a relative help file
 * path, external site addresses, help topic page names and a window corner radius. Only
 * WindowCornerRadius is not a compile-time constant, and the static constructor can replace it.
 */
using System;
using System.Windows;

namespace JTAlertV2.Manager.Windows
{
    public static class Constants
    {
        public const double ZoomStep = 0.05;

        /// <summary>
        /// With the 0.05 step, the range from 0.5 to 3.0 spans 50 steps.
        /// </summary>
        public const double MinZoom = 0.5;
        public const double MaxZoom = 3.0;
        public const double DefaultZoom = 1.0001;

        /// <summary>
        /// Formats as a two-digit day, an abbreviated month name and a four-digit year, joined by
        /// hyphens.
        /// </summary>
        public const string DateTimeUiFormat = "dd-MMM-yyyy";

        // Help
        public const string HelpFile = @".\Help\JTAlertV2Help.chm";

        public const string Url_HamSpots = "https://spots.example";
        public const string Url_VelsaVo = "https://vendor.example";
        public const string Url_GroupsIo = "https://support-group.example/g/Support";
        public const string Url_Qrz = "https://www.qrz.com";

        public const string HelpTopic_CallsignsWindow = "T_Callsigns_Window.html";
        public const string HelpTopic_ActivityWindow = "T_Activity_Window.html";
        public const string HelpTopic_BandHeatWindow = "T_BandHeat_Window.html";
        public const string HelpTopic_MessagingWindow = "T_Messaging_Window.html";
        public const string HelpTopic_DecodesWindow = "T_Decodes_Window.html";
        public const string HelpTopic_QSOPartnerWindow = "T_QSOPartner_Window.html";
        public const string HelpTopic_SpottersWindow = "T_Spotters_Window.html";
        public const string HelpTopic_AlertStatusWindow = "T_AlertStatus_Window.html";

        public const string HelpTopic_WsjtxSetup = "T_wsjtx_udp_setup.html";
        public const string HelpTopic_JtdxSetup = "T_jtdx_udp_setup.html";
        public const string HelpTopic_MshvSetup = "T_mshv_udp_setup.html";

        public const string HelpTopic_Faq = "T_FAQ.html";
        public const string HelpTopic_Troubleshooting = "T_Troubleshooting.html";

        public const string HelpTopic_ReleaseNotes = "T_VersionHistory.html";

        /// <summary>
        /// This initializer runs before the static constructor body, so any override made there
        /// wins.
        /// </summary>
        public static readonly CornerRadius WindowCornerRadius = SystemParameters.WindowCornerRadius;

        static Constants()
        {
            // On OS builds below 22000 the corners are forced square.
            if(Environment.OSVersion.Version.Build < 22000)
            {
                WindowCornerRadius = new CornerRadius(0);
            }
        }
    }
}
