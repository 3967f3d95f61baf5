/*
 * Carries the settings a spotting Init command delivers as JSON: the callsign and client identity
 * used in the upload header, the TCP host and port, and the folder and file name for blocked
 * notices from the server.
 */
namespace JTAlertV2.Services.Spotting;

public class SpottingServiceStartupArgs
{
    public string Callsign { get; set; }

    public string Application { get; set; }
    public string Version { get; set; }
    public string LogDir { get; set; }

    public string HostIp { get; set; } = "203.0.113.10";
    public int HostPort { get; set; } = 59605;

    public string OutDir { get; set; }
    public string FileName { get; set; }

    public string Source { get; set; } = string.Empty;
    public int Timeout { get; set; } = 5;
    public bool Debug { get; set; }
}
