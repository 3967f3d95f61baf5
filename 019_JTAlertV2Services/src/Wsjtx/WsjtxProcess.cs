/*
 * Describes one running process and derives settings from it. AppType comes from the process name,
 * and RigName and UdpId come from the command line. ConfigDir and ConfigFile join these into paths
 * under the local application data folder. MyCall, the UDP settings and SoundOutName parse
 * ConfigFile again on every get, so the returned values follow edits to that file.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using GALNONIX.Common.Mixed.Ham;
using IniParser;

namespace JTAlertV2.Services.Wsjtx;

/// <summary>
/// Defines the state of a WSJT-X or jtdx process.
/// </summary>
public class WsjtxProcess
{
	const string ConfigSection = "Configuration";
	/// <summary>
	/// Read once for each instance and used as the root of both ConfigDir and ConfigFile.
	/// </summary>
	readonly string pathLocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

	/// <summary>
	/// <see cref="Process.ProcessName"/>
	/// </summary>
	[Category("Required"), DefaultValue(null)]
	public string ProcessName { get; set; }

	/// <summary>
	/// <see cref="Process.Id"/>
	/// </summary>
	[Category("Required"), DefaultValue(null)]
	public int PID { get; set; }

	/// <summary>
	/// <see cref="Process.WorkingSet64"/>
	/// </summary>
	[Category("Process"), DefaultValue(null)]
	public long MemoryBytes { get; set; }

	/// <summary>
	/// <see cref="ProcessModule.FileName"/>
	/// </summary>
	[Category("Optional"), DefaultValue(null)]
	public string FileName { get; set; }

	/// <summary>
	/// <see cref="ProcessModule.FileVersionInfo"/> <see cref="FileVersionInfo.FileSize"/>
	/// </summary>
	[Category("Optional"), DefaultValue(null)]
	public long FileSize { get; set; }

	/// <summary>
	/// <see cref="Wmi.ProcessValues.Arguments"/>
	/// </summary>
	[Category("Optional"), DefaultValue(null)]
	public string Arguments { get; set; }

	/// <summary>
	/// <see cref="Wmi.ProcessValues.CommandLine"/>
	/// </summary>
	[Category("Optional"), DefaultValue(null)]
	public string CommandLine { get; set; }

	/// <summary>
	/// <see cref="Wsjtx.RigNameFromCommandLineArgs(string)"/></summary>
	[Category("Optional"), DefaultValue(null)]
	public string RigName => global::GALNONIX.Common.Mixed.Ham.Wsjtx.RigNameFromCommandLineArgs(CommandLine);

	/// <summary>
	/// <see cref="Wsjtx.UdpIdFromRigName(string,bool)"/>
	/// </summary>
	[Category("Optional"), DefaultValue(null)]
	public string UdpId => global::GALNONIX.Common.Mixed.Ham.Wsjtx.UdpIdFromRigName(RigName, string.Compare(ProcessName, "jtdx", StringComparison.OrdinalIgnoreCase) == 0);

	/// <summary>
	/// RigName is trimmed before use. For example, a wsjtx process with rig " IC-7300 " gives
	/// "&lt;LocalAppData&gt;\WSJT-X - IC-7300\", and with no rig name it gives
	/// "&lt;LocalAppData&gt;\WSJT-X\".
	/// </summary>
	public string ConfigDir =>
		AppType switch
		{
			WsjtxAppType.Unknown or WsjtxAppType.Mshv => null,
			WsjtxAppType.Wsjtx => !string.IsNullOrWhiteSpace(RigName)
				? $"{pathLocalAppData}\\WSJT-X - {RigName.Trim()}\\"
				: $"{pathLocalAppData}\\WSJT-X\\",
			WsjtxAppType.Jtdx => !string.IsNullOrWhiteSpace(RigName)
				? $"{pathLocalAppData}\\JTDX - {RigName.Trim()}\\"
				: $"{pathLocalAppData}\\JTDX\\",
			_ => throw new ArgumentOutOfRangeException()
		};

	/// <summary>
	/// The file name repeats the folder suffix, so jtdx with rig IC-7300 gives "...\JTDX -
	/// IC-7300\JTDX - IC-7300.ini". For Unknown the result is null.
	/// </summary>
	public string ConfigFile =>
		AppType switch
		{
			WsjtxAppType.Unknown => null,
			WsjtxAppType.Wsjtx => !string.IsNullOrWhiteSpace(RigName)
				? $"{ConfigDir}WSJT-X - {RigName.Trim()}.ini"
				: $"{ConfigDir}WSJT-X.ini",
			WsjtxAppType.Jtdx => !string.IsNullOrWhiteSpace(RigName)
				? $"{ConfigDir}JTDX - {RigName.Trim()}.ini"
				: $"{ConfigDir}JTDX.ini",
			_ => throw new ArgumentOutOfRangeException()
		};

	public string MyCall => ReadIniValue(ConfigFile, ConfigSection, "MyCall", string.Empty);
	public string MyGrid => ReadIniValue(ConfigFile, ConfigSection, "MyGrid", string.Empty);
	public string UdpServerIP => ReadIniValue(ConfigFile, ConfigSection, "UDPServer", string.Empty);
	/// <summary>
	/// A blank port value falls back to an empty string, and Convert.ToInt32 rejects that with a
	/// FormatException.
	/// </summary>
	public int UdpServerPort => Convert.ToInt32(ReadIniValue(ConfigFile, ConfigSection, "UDPServerPort", string.Empty));
	public string UdpInterface => ReadIniValue(ConfigFile, ConfigSection, "UDPInterface", string.Empty);
	/// <summary>
	/// The default "false" means a blank value reads as false. Convert.ToBoolean accepts true and
	/// false in any letter case and throws on other text.
	/// </summary>
	public bool UDPAcceptRequests => Convert.ToBoolean(ReadIniValue(ConfigFile, ConfigSection, "AcceptUDPRequests", "false"));

	public string? SoundOutName => ReadIniValue(ConfigFile, ConfigSection, "SoundOutName", string.Empty);

	/// <summary>
	/// <see cref="WsjtxAppType"/>
	/// </summary>
	public WsjtxAppType AppType
	{
		get
		{
			// Needs a whole-name match ignoring case: "WSJTX" matches, but any longer name falls
			// through to Unknown.
			if (string.Compare(ProcessName, "wsjtx", StringComparison.OrdinalIgnoreCase) == 0) { return WsjtxAppType.Wsjtx; }
			if (string.Compare(ProcessName, "jtdx", StringComparison.OrdinalIgnoreCase) == 0) { return WsjtxAppType.Jtdx; }
			return WsjtxAppType.Unknown;
		}
	}

	/// <summary>
	/// <see cref="Process.MainWindowTitle"/>
	/// </summary>
	[Category("Optional"), DefaultValue(null)]
	public string MainWindowTitle { get; set; }

	/// <summary>
	/// <see cref="Process.MainWindowHandle"/>
	/// </summary>
	[Category("Optional"), DefaultValue(null)]
	public IntPtr MainWindowHandle { get; set; }

	/// <summary>
	/// Window handle of WSJT-X waterfall.
	/// </summary>
	public IntPtr WaterfallHandle { get; set; }

	/// <summary>
	/// <see cref="Wmi.ProcessValues.StartTime"/>
	/// </summary>
	[Category("Process"), DefaultValue(null)]
	public DateTime StartTime { get; set; }

	/// <summary>
	/// Calculated value - the ticks since started.
	/// </summary>
	public long RunTimeTicks => (DateTime.Now - StartTime).Ticks;

	/// <summary>
	/// Input value - determines if to ignore this process. Added here so not to re-inspect values.
	/// </summary>
	public bool Ignore { get; set; }

	public override string ToString()
	{
		// Joins the fields with commas. RunTimeTicks is measured at the moment of the call, so two
		// calls differ.
		return $"{ProcessName}, {RunTimeTicks}, {UdpId}, {FileName}, {Arguments}, {PID}, {Ignore}, {CommandLine}, {MainWindowHandle}, {MainWindowTitle}";
	}

	static string ReadIniValue(string configFile, string section, string key, string @default)
	{
		var parser = new FileIniDataParser();
		var data = parser.ReadFile(configFile);
		var value = data[section][key];
		if (string.IsNullOrWhiteSpace(value))
		{
			value = @default;
		}
		return value;
	}
}
