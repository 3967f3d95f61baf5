/*
 * Describes one running wsjtx or jtdx process. From its process name and command line it derives
 * the app type, rig name, config directory and config file. Settings such as callsign, grid and
 * UDP server are read from that INI file on every property access, so each read reopens and parses
 * the file and reflects its current contents.
 */
using GALNONIX.Common.Mixed.Ham;
using IniParser;
using IniParser.Model;
using JTAlertV2.Services.Wsjtx;
using Environment = System.Environment;

namespace JTAlertV2.Manager.Wsjtx;

public class WsjtxProcess
{
    private readonly string pathLocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    private const string ConfigSection = "Configuration";

    public string ProcessName { get; set; } = null!;
    public int PID { get; set; }
    public long MemoryBytes { get; set; }
    public string? FileName { get; set; }
    public long FileSize { get; set; }
    public string? Arguments { get; set; }
    public string? CommandLine { get; set; }

    public string? RigName => GALNONIX.Common.Mixed.Ham.Wsjtx.RigNameFromCommandLineArgs(CommandLine);

    public string UdpId => GALNONIX.Common.Mixed.Ham.Wsjtx.UdpIdFromRigName(RigName, string.Compare(ProcessName, "jtdx", StringComparison.OrdinalIgnoreCase) == 0);

    /// <summary>
    /// Example: a wsjtx process with rig name " Rig 2 " maps to LocalAppData\WSJT-X - Rig 2\ after
    /// trimming. With no rig name it maps to LocalAppData\WSJT-X\. Unknown processes give null.
    /// </summary>
    public string? ConfigDir =>
        AppType switch
        {
            WsjtxAppType.Unknown => null,
            WsjtxAppType.Wsjtx => string.IsNullOrWhiteSpace(RigName)
                ? $"{pathLocalAppData}\\WSJT-X\\"
                : $"{pathLocalAppData}\\WSJT-X - {RigName.Trim()}\\",
            WsjtxAppType.Jtdx => string.IsNullOrWhiteSpace(RigName)
                ? $"{pathLocalAppData}\\JTDX\\"
                : $"{pathLocalAppData}\\JTDX - {RigName.Trim()}\\",
            _ => throw new ArgumentOutOfRangeException()
        };

    /// <summary>
    /// The file name repeats the directory suffix, so that rig gives ...\WSJT-X - Rig 2\WSJT-X -
    /// Rig 2.ini. With no rig name it gives ...\WSJT-X\WSJT-X.ini.
    /// </summary>
    public string? ConfigFile =>
        AppType switch
        {
            WsjtxAppType.Unknown => null,
            WsjtxAppType.Wsjtx => string.IsNullOrWhiteSpace(RigName)
                ? $"{ConfigDir}WSJT-X.ini"
                : $"{ConfigDir}WSJT-X - {RigName.Trim()}.ini",
            WsjtxAppType.Jtdx => string.IsNullOrWhiteSpace(RigName)
                ? $"{ConfigDir}JTDX.ini"
                : $"{ConfigDir}JTDX - {RigName.Trim()}.ini",
            _ => throw new ArgumentOutOfRangeException()
        };

    /// <summary>
    /// These readers pass ConfigFile on even when it is null for an Unknown AppType. A blank or
    /// missing key yields the given default.
    /// </summary>
    public string MyCall => ReadIniValue(ConfigFile!, ConfigSection, "MyCall", string.Empty);
    public string MyGrid => ReadIniValue(ConfigFile!, ConfigSection, "MyGrid", string.Empty);
    public string UdpServerIP => ReadIniValue(ConfigFile!, ConfigSection, "UDPServer", string.Empty);
    /// <summary>
    /// A missing port yields an empty string, which Convert.ToInt32 rejects with a FormatException.
    /// </summary>
    public int UdpServerPort => Convert.ToInt32(ReadIniValue(ConfigFile!, ConfigSection, "UDPServerPort", string.Empty));
    public string UdpInterface => ReadIniValue(ConfigFile!, ConfigSection, "UDPInterface", string.Empty);
    /// <summary>
    /// Defaults to false. Convert.ToBoolean accepts true or false in any letter case and throws on
    /// any other text.
    /// </summary>
    public bool UDPAcceptRequests => Convert.ToBoolean(ReadIniValue(ConfigFile!, ConfigSection, "AcceptUDPRequests", "false"));
    public string SoundOutName => ReadIniValue(ConfigFile!, ConfigSection, "SoundOutName", string.Empty);

    /// <summary>
    /// Matching ignores case, so a process named WSJTX also counts as Wsjtx.
    /// </summary>
    public WsjtxAppType AppType
        => string.Compare(ProcessName, "wsjtx", StringComparison.OrdinalIgnoreCase) == 0
            ? WsjtxAppType.Wsjtx
            : (string.Compare(ProcessName, "jtdx", StringComparison.OrdinalIgnoreCase) == 0
                ? WsjtxAppType.Jtdx
                : WsjtxAppType.Unknown);

    public string MainWindowTitle { get; set; } = null!;
    public nint MainWindowHandle { get; set; }
    public nint WaterfallHandle { get; set; }
    public DateTime StartTime { get; set; }

    /// <summary>
    /// Elapsed time since start in 100-nanosecond ticks, measured against local time on each
    /// access.
    /// </summary>
    public long RunTimeTicks => (DateTime.Now - StartTime).Ticks;

    public bool Ignore { get; set; }

    public override string ToString()
    {
        return
            $"{ProcessName}, {RunTimeTicks}, {UdpId}, {FileName}, {Arguments}, {PID}, {Ignore}, {CommandLine}, {MainWindowHandle}, {MainWindowTitle}";
    }

    /// <summary>
    /// Whitespace-only values are replaced by the default as well, so callers cannot tell a missing
    /// key from an empty one.
    /// </summary>
    private static string ReadIniValue(string configFile, string section, string key, string @default)
    {
        var parser = new FileIniDataParser();
        IniData data = parser.ReadFile(configFile);

        var r = data[section][key];
        if (string.IsNullOrWhiteSpace(r))
        {
            r = @default;
        }

        return r;
    }
}
