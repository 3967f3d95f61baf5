using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;

namespace JTAlertV2.Services.Tests;

/// <summary>Payloads, folders and the listeners the tests start on 127.0.0.1 (each on its own thread: the
/// services block pool threads, and a late answer would shift the line protocol).</summary>
internal static class Local
{
    /// <summary>A service payload: Base64 of the JSON of o (or of o itself when it is a string).</summary>
    public static string B64(object o) =>
        Convert.ToBase64String(Encoding.UTF8.GetBytes(o as string ?? JsonConvert.SerializeObject(o)));

    public static string TempDir()
    {
        var dir = Path.Combine(Path.GetTempPath(), "jtalert-services-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static bool WaitFor(Func<bool> done, int ms = 15000)
    {
        var sw = Stopwatch.StartNew();
        while (!done())
        {
            if (sw.ElapsedMilliseconds > ms) return false;
            Thread.Sleep(50);
        }
        return true;
    }

    /// <summary>The log that a service of the given type writes into dir ("" while there is none).</summary>
    public static string Log(string dir, Type service)
    {
        var file = Path.Combine(dir, service.FullName + ".log");
        return File.Exists(file) ? Read(file) : "";
    }

    /// <summary>Reads a file that another thread may still be writing.</summary>
    public static string Read(string file)
    {
        using var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
        return new StreamReader(stream).ReadToEnd();
    }
}

/// <summary>A line server like the HamSpots one: every line read is answered with reply(line), if not null.</summary>
internal sealed class LineServer : IDisposable
{
    private readonly TcpListener listener = new(IPAddress.Loopback, 0);

    public LineServer(Func<string, string> reply)
    {
        listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    using var client = listener.AcceptTcpClient();
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Lines.Enqueue(line);
                        var answer = reply(line);
                        if (answer != null) writer.WriteLine(answer);
                    }
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
    }

    public ConcurrentQueue<string> Lines { get; } = new();
    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;
    public void Dispose() => listener.Stop();
}

/// <summary>An HTTP server that records the path and the query and form fields of each request.</summary>
internal sealed class HttpServer : IDisposable
{
    private readonly HttpListener listener = new();

    public HttpServer(Func<Dictionary<string, string>, string> reply)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    var context = listener.GetContext();
                    var fields = new Dictionary<string, string>();
                    Parse(context.Request.Url.Query, fields);
                    Parse(new StreamReader(context.Request.InputStream).ReadToEnd(), fields);
                    Requests.Enqueue((context.Request.Url.AbsolutePath, fields));
                    var bytes = Encoding.UTF8.GetBytes(reply(fields));
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
    }

    public string Url { get; }
    public ConcurrentQueue<(string Path, Dictionary<string, string> Fields)> Requests { get; } = new();

    public static void Parse(string text, Dictionary<string, string> fields)
    {
        foreach (var pair in text.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
        {
            var kv = pair.Split(new[] { '=' }, 2);
            fields[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
        }
    }

    public void Dispose() => listener.Close();
}
