using System.Collections.Concurrent;
using JTAlertV2.Core;
using JTAlertV2.Services.Activity;
using JTAlertV2.Services.Spotting;
using JTAlertV2.Shared;

namespace JTAlertV2.Services.Tests;

public class ActivityTests
{
    // 18 bands and the total, each "x|n": the total counts 19.
    private static readonly string Counts = string.Join(",", Enumerable.Range(1, 19).Select(i => "x|" + i));

    private static LineServer Server(bool answerStatus = true) => new(line =>
        !line.StartsWith("[[DATA]]") ? "[[OK]]"
        : line.Contains("/type=\"status\"") ? (answerStatus ? "[[CONNECT]]up 42[[OK]]" : null)
        : "[[CONNECT]]" + Counts + "[[OK]]");

    private static string Init(LineServer server, string dir) => Local.B64(new ActivityServiceStartupArgs
    {
        Callsign = "K1ABC", Version = "2.60", HostIp = "127.0.0.1", HostPort = server.Port,
        Modes = "FT8", Conts = "EU", OutDir = dir, AutoStart = true, Debug = true
    });

    [Fact]
    public void InitDownloadsTheBandDataFilesAndLookupSwitchesModesAndContinents()
    {
        using var server = Server();
        var dir = Local.TempDir();
        var service = new ActivityService(dir);
        var heats = new ConcurrentQueue<ActivityBandHeat>();
        service.NewData += (_, e) => { if (e.HeatData is ActivityBandHeat heat) heats.Enqueue(heat); };

        service.Command(CmdType.Init, Init(server, dir));

        Assert.True(Local.WaitFor(() => heats.Count == 1));
        Assert.Equal("up 42", File.ReadAllText(Path.Combine(dir, "BandData_status.txt")));
        Assert.Equal(Counts, File.ReadAllText(Path.Combine(dir, "BandData_FT8_EU.txt")));
        Assert.Equal(19, heats.Single().Total);
        Assert.Contains("[[DATA]] /type=\"FT8_EU\" /call=\"K1ABC\" /ver=\"2.60\" [[END]]", server.Lines);

        // A Lookup during a running download waits for the next interval, so wait until the timer is re-armed.
        Assert.True(Local.WaitFor(() => Local.Log(dir, typeof(ActivityService)).Contains("Timer Start : 55000")));
        var ft4Only = new ActivityModesState { ModeFT8 = false, ModeFT2 = false, ModeJT9 = false, ModeJT65 = false, ModeFST4 = false, ModeQ65 = false };
        service.Command(CmdType.Lookup, Local.B64((ft4Only, FilterContinent.AS)));

        Assert.True(Local.WaitFor(() => File.Exists(Path.Combine(dir, "BandData_FT4_AS.txt"))));
        // Closing during this download leaves the timer stopped once the download ends.
        service.Close();
        Assert.False(Local.WaitFor(() => service.GetStatus().Contains("started"), 2000));
    }

    [Fact]
    public void NoStatusReplySkipsTheModeRequestsButClosesTheSession()
    {
        using var server = Server(answerStatus: false);
        var dir = Local.TempDir();
        var service = new ActivityService(dir);

        service.Command(CmdType.Init, Init(server, dir));

        Assert.True(Local.WaitFor(() => server.Lines.Contains("[[CLOSE]]")));
        Assert.DoesNotContain(server.Lines, l => l.Contains("FT8_EU"));
        Assert.False(File.Exists(Path.Combine(dir, "BandData_status.txt")));
        service.Close();
    }

    [Fact]
    public void ExInitTakesItsArgsFromTheCommandValue()
    {
        using var server = Server();
        var dir = Local.TempDir();
        var service = new ActivityServiceEx(dir);

        service.Command(CmdType.Init, Init(server, dir));

        Assert.True(Local.WaitFor(() => File.Exists(Path.Combine(dir, "BandData_FT8_EU.txt"))));
        Assert.Equal("up 42", File.ReadAllText(Path.Combine(dir, "BandData_status.txt")));
        service.Close();
    }
}

public class SpottingTests
{
    [Fact]
    public void UploadSendsTheStoredBatchAndWritesABlockedReply()
    {
        using var server = new LineServer(line => line.StartsWith("[[DATA]]") ? "[[CONNECT]][BLOCKED]Too many spots[[OK]]" : "[[OK]]");
        var dir = Local.TempDir();
        var service = new SpottingService(dir);
        service.Command(CmdType.Init, Local.B64(new SpottingServiceStartupArgs
        {
            Callsign = "K1ABC", Application = "JTAlert", Version = "2.60", Source = "FT8", HostIp = "127.0.0.1",
            HostPort = server.Port, OutDir = dir, FileName = "blocked.txt", Debug = true
        }));

        service.Command(CmdType.Store, "\"W1AW\"^14074^1200^-10^0.2^FT8^EU^20240101 1200^FN31^CQ W1AW FN31");
        Assert.True(Local.WaitFor(() => Local.Log(dir, typeof(SpottingService)).Contains("Store \"W1AW14074\"")));
        service.Command(CmdType.Store, "W1AW^14074^1300^-12^0.1^FT8^EU^20240101 1215^FN31^K1ABC W1AW R-12"); // same key
        service.Command(CmdType.Store, "G4XYZ^7074^800^-5^0.0^FT8^EU^20240101 1200^IO91");                    // nine fields
        Assert.True(Local.WaitFor(() => Local.Log(dir, typeof(SpottingService)).Contains("Error storing spot")));
        service.Command(CmdType.Upload, string.Empty);

        var blocked = Path.Combine(dir, "blocked.txt");
        Assert.True(Local.WaitFor(() => File.Exists(blocked) && Local.Read(blocked) == "Too many spots"));
        Assert.Equal("[[DATA]] /call=\"K1ABC\" /src=\"FT8\" /app=\"JTAlert\" /ver=\"2.60\" " +
                     "/s1=\"20240101 1200^W1AW^FN31^CQ 14074kHz, DF+1200^K1ABC^^^^^^^^^^^-10^FT8^EU^0.2\"  [[END]]",
            server.Lines.Single(l => l.StartsWith("[[DATA]]")));
    }
}
