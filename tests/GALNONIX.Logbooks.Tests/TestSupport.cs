using System.Net;
using System.Net.Sockets;
using System.Text;
using GALNONIX.Logbooks;

// Every test shares the scratch HOME (test.runsettings) and its settings files.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestEnv
{
    public static string AppData => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

    /// <summary>
    /// Log4OM v1's settings: the log file and the UDP inbound address QSOs are sent to.
    /// </summary>
    public static void WriteLog4OMv1Config(string logFile, int udpPort)
    {
        string dir = Directory.CreateDirectory(Path.Combine(AppData, "Log4OM")).FullName;
        File.WriteAllText(Path.Combine(dir, "config.xml"),
            $"<config><logfile>{logFile}</logfile><udpinboundip>127.0.0.1</udpinboundip><udpinboundport>{udpPort}</udpinboundport></config>");
    }

    public static FileInfo NewSqlite(string sql)
    {
        var file = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite"));
        using (var db = new GALNONIX.Common.DB.SQLite(file, true))
            db.ExecuteNonQuery(sql);
        return file;
    }

    public static GALNONIX.Logbooks.LogRecord Record(string call, string band, string mode, string freq, string date, string time)
        => new GALNONIX.Logbooks.LogRecord { CALL = call, BAND = band, MODE = mode, FREQ = freq, QSO_DATE = date, TIME_ON = time };
}

/// <summary>
/// A UDP port on 127.0.0.1 that takes one datagram and answers it.
/// </summary>
public sealed class UdpReceiver : IDisposable
{
    readonly UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

    public int Port => ((IPEndPoint)udp.Client.LocalEndPoint).Port;

    public Task<string> ReceiveAndReply(string reply) => Task.Run(() =>
    {
        udp.Client.ReceiveTimeout = 10000;
        var remote = new IPEndPoint(IPAddress.Any, 0);
        byte[] data = udp.Receive(ref remote);
        byte[] answer = Encoding.UTF8.GetBytes(reply);
        udp.Send(answer, answer.Length, remote);
        return Encoding.UTF8.GetString(data);
    });

    public void Dispose() => udp.Close();
}

/// <summary>
/// A Log4OM logbook and Log4OM's UDP inbound port on 127.0.0.1, where its QSOs go; file is its
/// SQLite log, when it has one.
/// </summary>
public abstract class Log4OMTests<T> : IDisposable where T : LogBook, ILogbook, IDisposable
{
    protected readonly UdpReceiver log4om = new UdpReceiver();
    protected FileInfo file;
    protected T log;

    public void Dispose()
    {
        log.Dispose();
        log4om.Dispose();
        System.Data.SQLite.SQLiteConnection.ClearAllPools();
        file?.Delete();
    }

    /// <summary>
    /// Logs the record; gives the datagram Log4OM received (answered "OK") and the result raised.
    /// </summary>
    protected async Task<(string Sent, QsoLoggedResult Result)> LogQso(LogRecord record)
    {
        Task<string> received = log4om.ReceiveAndReply("OK");
        QsoLoggedResult result = null;
        log.QsoLogged += (s, e) => result = e;
        log.LogQSO(record);
        return (await received, result);
    }

    /// <summary>
    /// Copies the log into a new SQLite file: the rows written and the value sql reads there.
    /// </summary>
    protected (int Rows, string Value) ToSqlite(string sql)
    {
        FileInfo target = TestEnv.NewSqlite("SELECT 1;");
        try
        {
            using (var db = new GALNONIX.Common.DB.SQLite(target))
                return (log.ToSqlite(db), db.GetStringValue(sql));
        }
        finally
        {
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            target.Delete();
        }
    }
}
