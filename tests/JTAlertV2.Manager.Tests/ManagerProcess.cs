using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using JTAlertV2.Services.Tests;
using Newtonsoft.Json;

namespace JTAlertV2.Manager.Tests;

/// <summary>
/// JTAlertV2.Manager.exe started as the main program starts it (under Mono here), with an init file in its
/// own folder, and a UDP client that sends it commands ("target|type|data").
/// </summary>
internal sealed class ManagerProcess : IDisposable
{
    private readonly UdpClient client = new(new IPEndPoint(IPAddress.Loopback, 0));

    public ManagerProcess(Func<ProgramArgs, string> key = null, Action<ProgramArgs> settings = null)
    {
        Directory.CreateDirectory(Dir);
        var args = new ProgramArgs { Callsign = "N0CALL", Version = "2.0.0", Instance = 2, LogDir = Dir, OutDir = Dir, LocalUdpPort = FreePort() };
        settings?.Invoke(args);
        args.Key = key == null ? args.ApiKey() : key(args);
        Port = args.LocalUdpPort;
        File.WriteAllText(Path.Combine(Dir, "init.json"), JsonConvert.SerializeObject(args));

        var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JTAlertV2.Manager.exe");
        var mono = Type.GetType("Mono.Runtime") != null;
        Process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? $"\"{exe}\" " : "") + $"-i \"{Path.Combine(Dir, "init.json")}\"")
        {
            UseShellExecute = false, RedirectStandardError = true
        });
        client.Client.ReceiveTimeout = 250;
    }

    public string Dir { get; } = Path.Combine(Path.GetTempPath(), "jtalert-manager-tests", Guid.NewGuid().ToString("N"));
    public int Port { get; }
    public Process Process { get; }

    public void Send(string text)
    {
        var bytes = Encoding.ASCII.GetBytes(text);
        client.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, Port));
    }

    /// <summary>Pings until the Manager answers (it is listening), and gives the answer.</summary>
    public string Ping(string data = "hello")
    {
        var sw = Stopwatch.StartNew();
        while (sw.Elapsed.TotalSeconds < 30)
        {
            Send("1|15|" + data);
            try
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                return Encoding.ASCII.GetString(client.Receive(ref from));
            }
            catch (SocketException) { }
        }
        return null;
    }

    public string Read(string name) => Local.Read(Path.Combine(Dir, name));

    public static int FreePort()
    {
        using var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
    }

    public void Dispose()
    {
        if (!Process.HasExited) Process.Kill();
        Process.Dispose();
        client.Close();
        Directory.Delete(Dir, true);
    }
}
