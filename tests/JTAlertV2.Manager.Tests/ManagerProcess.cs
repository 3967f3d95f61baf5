using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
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

    public static string B64(object o) => Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(o)));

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

    public static bool WaitFor(Func<bool> done, int ms = 20000)
    {
        var sw = Stopwatch.StartNew();
        while (!done())
        {
            if (sw.ElapsedMilliseconds > ms) return false;
            Thread.Sleep(50);
        }
        return true;
    }

    public string Read(string name)
    {
        using var stream = new FileStream(Path.Combine(Dir, name), FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
        return new StreamReader(stream).ReadToEnd();
    }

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
