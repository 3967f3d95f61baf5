using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using CommandLine;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Mixed.Network;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.TCP;
using GALNONIX.Core;
using JTAlertV2.Manager.Alert;
using JTAlertV2.Manager.JTAlert;
using JTAlertV2.Manager.Support;
using JTAlertV2.Manager.Window;
using JTAlertV2.Manager.Wsjtx;
using JTAlertV2.Services;
using JTAlertV2.Services.Activity;
using JTAlertV2.Services.Audio;
using JTAlertV2.Services.DxLab;
using JTAlertV2.Services.Spotting;
using JTAlertV2.Services.Updates;
using NLog;
using Callbooks = JTAlertV2.Services.Callbooks;
using OnlineLogs = JTAlertV2.Services.OnlineLogs;

namespace JTAlertV2.Manager;

/// <summary>
/// The Manager's start: <c>JTAlertV2.Manager.exe -i &lt;init file&gt; [-d] [-t]</c>. The init file is the
/// JSON of ProgramArgs; its Key must be ApiKey() of its own values, else the program refuses to run. It
/// then runs the services and takes commands on UDP 127.0.0.1:LocalUdpPort, one per datagram:
/// "&lt;target&gt;|&lt;type&gt;|&lt;data&gt;" (018's CmdTarget and CmdType numbers, the data as the service
/// takes it) until Manager Close. No WPF type is touched here: the window commands go through
/// WindowCommand, and the windows' data and answers that need no window are WindowMessages'.
/// </summary>
internal static class Program
{
    private static readonly ManualResetEvent Closing = new(false);
    private static readonly Dictionary<CmdTarget, Service> Services = new();
    private static Logger log = null!;
    private static ProgramArgs args = null!;
    private static UdpRouter? router;
    private static WindowMessages windowMessages = null!;
    private static bool isDebugging;
    private static bool windowsStarted;

    private static int Main(string[] commandLine)
    {
        if (Parser.Default.ParseArguments<InitArgs>(commandLine) is not Parsed<InitArgs> parsed)
        {
            return 1;
        }

        InitArgs init = parsed.Value;
        if (!File.Exists(init.FileName))
        {
            Console.Error.WriteLine($"Init file not found : {init.FileName}");
            return 2;
        }

        try
        {
            args = Json.ReadFromFile<ProgramArgs>(new FileInfo(init.FileName), true);
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"Init file unreadable : {init.FileName} : {ex.Message}");
            return 2;
        }

        args.Testing |= init.Testing;
        log = NLogManager.Init(typeof(Program).FullName, string.IsNullOrWhiteSpace(args.LogDir) ? Common.DefaultDebugDir.FullName : args.LogDir);

        // The launcher proves it knows the recipe; the log shows the values it sent, never the right key.
        if (args.Key != args.ApiKey())
        {
            log.Error("Key mismatch : refused to run ({Callsign}, instance {Instance}, version {Version})", args.Callsign, args.Instance, args.Version);
            log.Factory.Flush();
            Console.Error.WriteLine("Key mismatch : refused to run");
            return 3;
        }

        log.Info("Start : {Callsign}, instance {Instance}, version {Version}, testing {Testing}", args.Callsign, args.Instance, args.Version, args.Testing);
        CreateServices(args.LogDir);
        Debugging(init.Debug);
        StartRouter();

        using (var server = new UdpServer(args.LocalUdpPort, true, 64 * 1024))
        {
            server.NewData += OnNewData;
            log.Info("Listening on {Address}:{Port}", server.ListenAddress, server.ListenPort);
            Closing.WaitOne();
        }

        Close();
        return 0;
    }

    private static void CreateServices(string logDir)
    {
        var activity = new ActivityService(logDir);
        Add(CmdTarget.BandData, activity);
        Add(CmdTarget.HamSpots, new SpottingService(logDir));
        Add(CmdTarget.ClubLog, new OnlineLogs.ClubLog(logDir));
        Add(CmdTarget.EqslLog, new OnlineLogs.Eqsl(logDir));
        Add(CmdTarget.HamQthLog, new OnlineLogs.HamQth(logDir));
        Add(CmdTarget.HamQthXml, new Callbooks.HamQth(logDir));
        Add(CmdTarget.HrdLog, new OnlineLogs.HrdLog(logDir));
        Add(CmdTarget.QrzLog, new OnlineLogs.Qrz(logDir));
        Add(CmdTarget.QrzXml, new Callbooks.Qrz(logDir));
        Add(CmdTarget.Updates, new Check(logDir));

        var dxLab = new DxLabService(logDir);
        Services[CmdTarget.DxLab] = new Service(dxLab.Command, dxLab.GetStatus, dxLab.Close, dxLab.FlushLogs, b => dxLab.Debugging(b));
        var play = new Play(logDir, args.RemoteUdpPort1, WeakReferenceMessenger.Default);
        Services[CmdTarget.PlayAudio] = new Service(play.Command, play.GetStatus, play.Close, play.FlushLogs, b => play.Debugging(b));
        var maintenance = new Maintenance(logDir);
        Services[CmdTarget.Maintenance] = new Service(maintenance.Command, maintenance.GetStatus, maintenance.Close, maintenance.FlushLogs, b => maintenance.Debugging(b));
        var user = new User(logDir);
        Services[CmdTarget.UserAlert] = new Service(user.Command, user.GetStatus, user.Close, user.FlushLogs, b => user.Debugging(b));
        var contact = new Contact(logDir);
        Services[CmdTarget.Support] = new Service(contact.Command, contact.GetStatus, contact.Close, contact.FlushLogs, null);

        // The windows share the messenger their view models and the About window use.
        windowMessages = new WindowMessages(WeakReferenceMessenger.Default, logDir, args.OutDir, args.RemoteUdpPort1, activity, dxLab, play);
        activity.NewData += windowMessages.OnActivityData;
    }

    private static void Add(CmdTarget target, IService s) =>
        Services[target] = new Service(s.Command, s.GetStatus, s.Close, s.FlushLogs, b => s.Debugging(b));

    /// <summary>
    /// WSJT-X/JTDX traffic is heard only when the init file names its port.
    /// </summary>
    private static void StartRouter()
    {
        if (args.WsjtxPort <= 0)
        {
            return;
        }

        try
        {
            router = new UdpRouter(args.WsjtxPort, args.WsjtxIP, UdpLib.IsMultiCastIP(args.WsjtxIP));
            router.NewWsjtxData += (_, e) =>
            {
                if (isDebugging) log.Debug("WSJT-X {UdpId} from {EndPoint} : {Bytes} bytes", e.UdpId, e.Endpoint, e.Data.Length);
            };
        }
        catch (Exception ex)
        {
            log.Error(ex, "UDP router on port {Port}", args.WsjtxPort);
        }
    }

    private static void OnNewData(object? sender, UdpEventArgs e)
    {
        string[] parts = e.Text.Split(new[] { '|' }, 3);
        if (parts.Length < 2 || !int.TryParse(parts[0], out int target) || !int.TryParse(parts[1], out int type))
        {
            log.Warn("Not a command : {Text}", e.Text);
            return;
        }

        var cmd = new CmdArgs { Target = (CmdTarget)target, Type = (CmdType)type, Data = parts.Length > 2 ? parts[2].TrimEnd() : string.Empty };
        // A WindowOpen carries the window's AppArgs with its key: like AppArgs.DumpArgs, the log never shows it.
        if (isDebugging) log.Debug("Command {Target} {Type} {Data}", cmd.Target, cmd.Type, cmd.Type == CmdType.WindowOpen ? "********" : cmd.Data);

        try
        {
            if (windowMessages.Command(cmd))
            {
                // Status* and the messaging data: window data that needs no window.
            }
            else if (cmd.Target is CmdTarget.Manager or CmdTarget.Controller)
            {
                ManagerCommand(cmd, e.EndPoint, (UdpServer)sender!);
            }
            else if (cmd.Target == CmdTarget.UdpRouter && cmd.Type == CmdType.Dump)
            {
                foreach (WsjtxProcess p in new Processes(excludeBots: true).List) log.Info("WSJT-X process : {Process}", p);
            }
            else if (Services.TryGetValue(cmd.Target, out Service service))
            {
                service.Command(cmd.Type, cmd.Data);
            }
            else if (cmd.Target is >= CmdTarget.CallsignsWindow and <= CmdTarget.AboutWindow)
            {
                WindowCommand(cmd);
            }
            else
            {
                // TextMessages and Environment have only their settings classes.
                log.Warn("Unhandled : {Target} {Type} {Data}", cmd.Target, cmd.Type, cmd.Data);
            }
        }
        catch (Exception ex)
        {
            log.Error(ex, "Command {Target} {Type}", cmd.Target, cmd.Type);
        }
    }

    private static void ManagerCommand(CmdArgs cmd, EndPoint sender, UdpServer server)
    {
        switch (cmd.Type)
        {
            case CmdType.Close:
                // Disposed here, on its own receive thread: no receive is pending then, so none is re-armed
                // on the closed socket.
                server.Dispose();
                Closing.Set();
                break;
            case CmdType.Ping:
                // Answered to the sender, in the "<name>:<text>" form of the Manager's other replies.
                using (var client = new UdpClient())
                {
                    byte[] reply = Encoding.ASCII.GetBytes($"Ping:{cmd.Data}");
                    client.Send(reply, reply.Length, (IPEndPoint)sender);
                }

                break;
            case CmdType.FlushLog:
                foreach (Service s in Services.Values) s.FlushLogs();
                log.Factory.Flush();
                break;
            case CmdType.DebugStart:
            case CmdType.DebugStop:
                Debugging(cmd.Type == CmdType.DebugStart);
                break;
            case CmdType.Status:
                WriteStatus();
                break;
            case CmdType.WsjtxDecodesCleared or CmdType.NewPeriodDecodesCleared or CmdType.BandChangeDecodesCleared or CmdType.ModeChangeDecodesCleared:
                // Only a Callsigns window ever opened holds decodes to clear.
                if (windowsStarted) WindowCommand(cmd);
                break;
            default:
                log.Warn("Unhandled : {Target} {Type} {Data}", cmd.Target, cmd.Type, cmd.Data);
                break;
        }
    }

    /// <summary>
    /// The one way into the window code (WPF): not inlined, so the JIT meets its types only when a window
    /// command arrives, and the Manager runs under Mono until then.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void WindowCommand(CmdArgs cmd)
    {
        windowsStarted = true;
        WindowCommands.Command(cmd, windowMessages, () => string.Join(Environment.NewLine, StatusLines()));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void CloseWindows() => WindowCommands.CloseAll();

    private static void Debugging(bool state)
    {
        isDebugging = state;
        foreach (Service s in Services.Values) s.Debugging?.Invoke(state);
    }

    /// <summary>
    /// One line per service, "&lt;target&gt; : &lt;its GetStatus()&gt;", in OutDir/StatusFileName.
    /// </summary>
    private static void WriteStatus() => File.WriteAllLines(Path.Combine(args.OutDir ?? string.Empty, args.StatusFileName), StatusLines());

    private static List<string> StatusLines()
    {
        return Services.Select(s =>
        {
            try
            {
                return $"{s.Key} : {s.Value.GetStatus()}";
            }
            catch (Exception ex)
            {
                return $"{s.Key} : Status error : {ex.Message}";
            }
        }).ToList();
    }

    private static void Close()
    {
        log.Info("Close");
        router?.Dispose();
        try
        {
            if (windowsStarted) CloseWindows();
        }
        catch (Exception ex)
        {
            log.Error(ex, "Close windows");
        }

        foreach (KeyValuePair<CmdTarget, Service> s in Services)
        {
            try
            {
                s.Value.Close();
            }
            catch (Exception ex)
            {
                log.Error(ex, "Close {Target}", s.Key);
            }
        }

        WriteStatus();
        log.Info("Closed");
        log.Factory.Flush();
    }

    /// <summary>
    /// The members every service has, whether or not it implements IService.
    /// </summary>
    private sealed class Service(Action<CmdType, string> command, Func<string> getStatus, Action close, Action flushLogs, Action<bool>? debugging)
    {
        public Action<CmdType, string> Command { get; } = command;
        public Func<string> GetStatus { get; } = getStatus;
        public Action Close { get; } = close;
        public Action FlushLogs { get; } = flushLogs;
        public Action<bool>? Debugging { get; } = debugging;
    }
}
