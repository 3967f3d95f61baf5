/*
 * Holds the manager's startup settings as settable properties, writes them all to a logger at
 * Debug level on request, and derives a key string from the instance number, callsign and version.
 */
using System.Text;

namespace JTAlertV2.Manager
{
    public class ProgramArgs
    {
        public string Callsign { get; set; }
        public string Key { get; set; }
        public string Version { get; set; }
        public string LogDir { get; set; }
        public string OutDir { get; set; }
        public int LocalUdpPort { get; set; }
        public int RemoteUdpPort1 { get; set; }
        public int RemoteUdpPort2 { get; set; }
        public bool Testing { get; set; }
        public string WsjtxIP { get; set; }
        public int WsjtxPort { get; set; }
        /// <summary>
        /// Defaults to 1 when not set, and is the first part of the string that ApiKey hashes.
        /// </summary>
        public int Instance { get; set; } = 1;
        public string StatusFileName { get; set; } = "ManagerStatus.txt";

        public void DumpArgs(NLog.Logger log)
        {
            log.Debug("Instance      : {Instance}", Instance);
            log.Debug("Callsign      : {Callsign}", Callsign);
            log.Debug("Key           : {Key}", Key);
            log.Debug("Version       : {Version}", Version);
            log.Debug("LogDir        : {LogDir}", LogDir);
            log.Debug("OutDir        : {OutDir}", OutDir);
            log.Debug("Status File   : {StatusFileName}", StatusFileName);
            log.Debug("Local Port    : {LocalUdpPort}", LocalUdpPort);
            log.Debug("Remote Port 1 : {RemoteUdpPort1}", RemoteUdpPort1);
            log.Debug("Remote Port 2 : {RemoteUdpPort2}", RemoteUdpPort2);
            log.Debug("Testing       : {Testing}", Testing);
            log.Debug("WsjtxIP       : {WsjtxIP}", WsjtxIP);
            log.Debug("WsjtxPort     : {WsjtxPort}", WsjtxPort);
        }

        /// <summary>
        /// Joins Instance, Callsign and Version with no separators, then passes the result through
        /// StringLib.MD5 and hands that to StringLib.FakeMD5Guid. For example, Instance 2, Callsign
        /// "AB" and Version "3" give "2AB3", and a null Callsign or Version adds nothing. The same
        /// three values always give the same input, so changing any one of them changes what is
        /// hashed.
        /// </summary>
        public string ApiKey()
        {
            StringBuilder sb = new StringBuilder();
            _ = sb.Append(Instance);
            _ = sb.Append(Callsign);
            _ = sb.Append(Version);

            string text = GALNONIX.Common.Strings.StringLib.MD5(sb.ToString());

            return GALNONIX.Common.Strings.StringLib.FakeMD5Guid(text);
        }
    }
}
