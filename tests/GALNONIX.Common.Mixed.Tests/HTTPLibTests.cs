/*
 * Checks HTTPLib's GET and POST helpers against a real HttpListener on a loopback port. Each test
 * starts Answer before sending, so exactly one request is served, and the reply echoes method,
 * query, user agent and body separated by bars, so the assertions see exactly what the helper
 * sent. Each test instance gets its own listener and client, released in Dispose.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using GALNONIX.Common.Mixed.Net;

public class HTTPLibTests : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly HttpClient client = new HttpClient();
    private readonly string url;
    private static readonly NLog.Logger Log = NLog.LogManager.GetLogger(nameof(HTTPLibTests));

    public HTTPLibTests()
    {
        // Port 0 lets the system pick a free port; the probe is stopped so the HttpListener can
        // take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        url = $"http://127.0.0.1:{port}/api";
        // An HttpListener prefix must end with a slash, and this root prefix also covers the /api
        // path.
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
    }

    // Answers one request with the status, echoing method, query, user agent and body.
    private Task Answer(int status)
    {
        return Task.Run(() =>
        {
            // GetContext blocks until a request arrives, which is why Answer runs on a task.
            var ctx = listener.GetContext();
            string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            byte[] reply = Encoding.UTF8.GetBytes($"{ctx.Request.HttpMethod}|{ctx.Request.Url.Query}|{ctx.Request.UserAgent}|{body}");
            ctx.Response.StatusCode = status;
            ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            ctx.Response.Close();
        });
    }

    [Fact]
    public async Task GetAndPostSendTheQueryFormAndUserAgent()
    {
        var served = Answer(200);
        string get = await client.HttpGetAsync(url, "?id=1&callsign=K1ABC", "JTAlertV2 test", Log);
        // Awaiting the server task makes any exception on the listener side fail the test.
        await served;
        // A GET has no body, so the last echoed field is empty.
        Assert.Equal("GET|?id=1&callsign=K1ABC|JTAlertV2 test|", get);

        served = Answer(200);
        var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "callsign", "K1ABC" }, { "adif", "<call:5>K1ABC" } });
        string post = await HTTPLib.HttpPostAsync(client, url, form, "JTAlertV2 test", Log);
        await served;
        // Form encoding turns < : > into %3C %3A %3E, and the POST URL has no query, so that field
        // is empty.
        Assert.Equal("POST||JTAlertV2 test|callsign=K1ABC&adif=%3Ccall%3A5%3EK1ABC", post);
    }

    [Fact]
    public async Task AFailureStatusThrows()
    {
        var served = Answer(500);
        // A 500 status surfaces as HttpRequestException whose message contains the code.
        var e = await Assert.ThrowsAsync<HttpRequestException>(() => client.HttpGetAsync(url, "?x=1", "ua", Log));
        await served;
        Assert.Contains("500", e.Message);
    }

    public void Dispose()
    {
        listener.Close();
        client.Dispose();
    }
}
