/*
 * Checks that ACLog's LogQSO writes a single text line to the TCP port named in its config file
 * and raises QsoLogged with success once a reply comes back. A loopback listener plays ACLog's
 * side: it reads one line, answers, and hands the line to the test.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using GALNONIX.Logbooks;

public class ACLogTests
{
    /// <summary>
    /// ACLog's constructor opens its Access log, which only Windows can; LogQSO itself needs only
    /// the TCP port of ACLog's config file, so the object is made without its constructor.
    /// </summary>
    [Fact]
    public async Task LogQsoSendsOneLineToTheAcLogPort()
    {
        // Port 0 lets the system choose a free port; the next steps write that port into the
        // config file so LogQSO connects here.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string dir = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "AppData/Roaming/N3FJP's Software/N3FJP_LogConfig")).FullName;
        File.WriteAllText(Path.Combine(dir, "LogConfig.dat"), $"<config><tcpport>{((IPEndPoint)listener.LocalEndpoint).Port}</tcpport></config>");
        // Runs on another thread so that accepting and reading do not block the LogQSO call below.
        // The reply goes out only after the line is read.
        Task<string> received = Task.Run(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream()))
            {
                string line = reader.ReadLine();
                byte[] reply = Encoding.UTF8.GetBytes("OK\r\n");
                client.GetStream().Write(reply, 0, reply.Length);
                return line;
            }
        });

        var acLog = (ACLog)FormatterServices.GetUninitializedObject(typeof(ACLog));
        QsoLoggedResult result = null;
        acLog.QsoLogged += (s, e) => result = e;
        ((ILogbook)acLog).LogQSO(new LogRecord { CALL = "W1AW", QSO_DATE = "20210305", TIME_ON = "143000", FREQ = "14.074", BAND = "20m", MODE = "FT8", STATE = "IL", CNTY = "IL,Cook", CQZ = 5, GRIDSQUARE = "FN31" });

        // Date and time gain separators, the band loses its "m", and the county keeps only the
        // part after the comma.
        Assert.Equal(@"<call>W1AW <date>2021/03/05 <time_on>14:30:00 <frequency>14.074 <band>20 <mode>FT8 <state>IL <cnty>Cook <zone>5 <gridsquare>FN31 \LOG\", await received);
        Assert.True(result.Success);
        listener.Stop();
    }
}
