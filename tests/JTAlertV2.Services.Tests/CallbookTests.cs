using JTAlertV2.Core;
using JTAlertV2.Services.Callbooks;

namespace JTAlertV2.Services.Tests;

public class CallbookTests
{
    private static string Args(string dir, string url, string password = "pw") => Local.B64(new QrzArgs
    {
        LoginName = "K1ABC", LoginPassword = password, UserAgent = "JTAlert", ResultFile = "result", RecordFile = "record.xml",
        LogDir = dir, XmlDir = dir, Url = url
    });

    /// <summary>Waits for the lookup of call to finish and gives the result text file's lines.</summary>
    private static string[] Result(string dir, string cacheFile)
    {
        Assert.True(Local.WaitFor(() => File.Exists(Path.Combine(dir, cacheFile))));
        Thread.Sleep(100);
        return File.ReadAllLines(Path.Combine(dir, "result.text"));
    }

    [Fact]
    public void QrzLogsInLooksUpAndLogsInAgainWhenTheSessionExpired()
    {
        var key = "KEY1";
        using var server = new HttpServer(f =>
            f.ContainsKey("username") ? $"<QRZDatabase><session><key>{key}</key></session></QRZDatabase>"
            : f["s"] == key ? $"<QRZDatabase><callsign><call>{f["callsign"]}</call></callsign><session><key>{key}</key></session></QRZDatabase>"
            : "<QRZDatabase><session><error>Session Timeout</error></session></QRZDatabase>");
        var dir = Local.TempDir();
        var qrz = new Qrz(dir);
        qrz.Command(CmdType.Init, Args(dir, server.Url + "xml/current/"));

        qrz.Command(CmdType.Lookup, "W1AW");

        var lines = Result(dir, "W1AW_qrz.xml");
        Assert.Equal(new[] { "", "KEY1", "" }, lines.Skip(1).Take(3));
        Assert.Contains("<call>W1AW</call>", File.ReadAllText(Path.Combine(dir, "record.xml")));
        Assert.Equal("KEY1", File.ReadAllText(Path.Combine(dir, "Qrz.key")));
        var login = server.Requests.First();
        Assert.Equal(("/xml/current/", "K1ABC", "pw", "JTAlert"), (login.Path, login.Fields["username"], login.Fields["password"], login.Fields["agent"]));

        key = "KEY2";
        qrz.Command(CmdType.Lookup, "G4XYZ/P");

        Assert.Equal("KEY2", Result(dir, "G4XYZ_P_qrz.xml")[2]);
        Assert.Equal("KEY2", File.ReadAllText(Path.Combine(dir, "Qrz.key")));
        Assert.Equal(5, server.Requests.Count);
    }

    [Fact]
    public void QrzWritesTheLoginErrorAndNoRecord()
    {
        using var server = new HttpServer(_ => "<QRZDatabase><session><error>Username/password incorrect</error></session></QRZDatabase>");
        var dir = Local.TempDir();
        var qrz = new Qrz(dir);
        qrz.Command(CmdType.Init, Args(dir, server.Url, "wrong"));

        qrz.Command(CmdType.Lookup, "W1AW");

        Assert.True(Local.WaitFor(() => File.Exists(Path.Combine(dir, "result.text"))));
        Thread.Sleep(100);
        Assert.Equal("Username/password incorrect", File.ReadAllLines(Path.Combine(dir, "result.text"))[3]);
        Assert.False(File.Exists(Path.Combine(dir, "record.xml")));
        Assert.False(File.Exists(Path.Combine(dir, "Qrz.key")));
    }

    [Fact]
    public void HamQthLogsInLooksUpAndLogsInAgainWhenTheSessionExpired()
    {
        var session = "S1";
        using var server = new HttpServer(f =>
            f.ContainsKey("u") ? $"<HamQTH><session><session_id>{session}</session_id></session></HamQTH>"
            : f["id"] == session ? $"<HamQTH><search><callsign>{f["callsign"]}</callsign><prg>{f["prg"]}</prg></search></HamQTH>"
            : "<HamQTH><session><error>Session does not exist or expired</error></session></HamQTH>");
        var dir = Local.TempDir();
        var hamQth = new HamQth(dir);
        hamQth.Command(CmdType.Init, Local.B64(new HamQthArgs
        {
            LoginName = "K1ABC", LoginPassword = "p w", UserAgent = "JTAlert", ResultFile = "result", RecordFile = "record.xml",
            LogDir = dir, XmlDir = dir, Url = server.Url + "xml.php"
        }));

        hamQth.Command(CmdType.Lookup, "W1AW");

        Assert.Equal("", Result(dir, "W1AW_hamqth.xml")[3]);
        Assert.Contains("<callsign>W1AW</callsign><prg>JTAlert</prg>", File.ReadAllText(Path.Combine(dir, "record.xml")));
        Assert.Equal("S1", File.ReadAllText(Path.Combine(dir, "HamQth.key")));
        var login = server.Requests.First();
        Assert.Equal(("/xml.php", "K1ABC", "p w"), (login.Path, login.Fields["u"], login.Fields["p"]));

        session = "S2";
        hamQth.Command(CmdType.Lookup, "G4XYZ");

        Result(dir, "G4XYZ_hamqth.xml");
        Assert.Equal("S2", File.ReadAllText(Path.Combine(dir, "HamQth.key")));
        Assert.Equal(5, server.Requests.Count);
    }
}
