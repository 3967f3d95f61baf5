using System.Net;
using System.Net.Sockets;
using System.Text;
using JTAlertV2.Core;
using JTAlertV2.Services.Audio;
using JTAlertV2.Shared;
using NAudio.Wave;

namespace JTAlertV2.Services.Tests;

public class AudioTests
{
    private static int CountInLog(string dir, string text) => Local.Log(dir, typeof(Play)).Split('\n').Count(l => l.Contains(text));

    [Fact]
    public void InitSendsTheDeviceListAndThePlayQueueKeepsThePlayLimit()
    {
        using var jtalert = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        jtalert.Client.ReceiveTimeout = 1000;
        var dir = Local.TempDir();
        var wav = Path.Combine(dir, "alert.wav");
        using (var writer = new WaveFileWriter(wav, new WaveFormat(8000, 16, 1))) writer.Write(new byte[1600], 0, 1600);
        var play = new Play(dir, ((IPEndPoint)jtalert.Client.LocalEndPoint).Port, null);

        play.Command(CmdType.Init, Local.B64(new PlayArgs { OutDir = dir, DevicesFileName = "devices.txt", Interval = 3600, Debug = true }));

        // The sound devices are the host's: where it has them, the list goes to the file and to JTAlert;
        // where it has none (Mono here) the scan fails and nothing is sent.
        var devices = Path.Combine(dir, "devices.txt");
        var from = new IPEndPoint(IPAddress.Any, 0);
        if (File.Exists(devices))
            Assert.Equal("SoundDevices:" + File.ReadAllText(devices), Encoding.ASCII.GetString(jtalert.Receive(ref from)));
        else
            Assert.Throws<SocketException>(() => jtalert.Receive(ref from));

        play.Command(CmdType.Play, Local.B64(new SoundToPlay { File = wav, PlayAlways = false }));
        play.Command(CmdType.Play, Local.B64(new SoundToPlay { File = wav, PlayAlways = false })); // within PlayLimit
        play.Command(CmdType.Store, Local.B64(new List<SoundToPlay>
        {
            new() { File = Path.Combine(dir, "missing.wav") },
            new() { File = wav, Repeat = 2 },
        }));

        Assert.True(Local.WaitFor(() => CountInLog(dir, "Play finished") == 3));
        Assert.Equal(1, CountInLog(dir, "Last Played : Skip"));
        Assert.Equal(1, CountInLog(dir, "File not found"));
        play.Close();
    }
}
