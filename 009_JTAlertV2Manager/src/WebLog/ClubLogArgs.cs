/*
 * Holds the ClubLog settings that ClubLog.Init fills from its JSON payload, and lists them at
 * Debug level.
 */
using NLog;

namespace JTAlertV2.Manager.WebLog
{
    public class ClubLogArgs
    {
        public string LoginCallsign { get; set; }
        public string LoginPassword { get; set; }
        public string LoginEmail    { get; set; }
        /// <summary>
        /// Seconds for the HttpClient timeout. The initializer keeps 5 when the JSON leaves this
        /// out.
        /// </summary>
        public int    Timeout		{ get; set; } = 5;
        public string UserAgent     { get; set; }
        public string ResultsFile   { get; set; }
        public string LogDir        { get; set; }
        public bool   Debug         { get; set; }

        public void DumpArgs (Logger log)
        {
            log.Debug ("Login Call  : {LoginCallsign}",  LoginCallsign);
            // Logs only whether a password is set: empty when it is null or empty, otherwise eight
            // asterisks.
            log.Debug ("Login Pass  : {LoginPassword}",  string.IsNullOrEmpty (LoginPassword) ? string.Empty : "********");
            log.Debug ("Login Email : {LoginEmail}",     LoginEmail);
            log.Debug ("Timeout     : {Timeout}",        Timeout);
            log.Debug ("Agent       : {UserAgent}",      UserAgent);
            log.Debug ("File        : {ResultsFile}",    ResultsFile);
            log.Debug ("LogDir      : {LogDir}",         LogDir);
            log.Debug ("Debug       : {Debug}",          Debug);
        }
    }
}
