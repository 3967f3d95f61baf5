/*
 * Starts the update Check against a local HttpServer, sends Init and then TimerStart, and waits
 * for versions.ini to hold the server's reply unchanged.
 */
using JTAlertV2.Core;
using JTAlertV2.Services.Updates;

namespace JTAlertV2.Services.Tests;

public class UpdatesTests
{
    [Fact]
    public void TimerStartChecksTheUpdateUrlAndWritesTheVersionsFile()
    {
        // The reply text is INI content, written to versions.ini byte for byte.
        using var server = new HttpServer(_ => "[JTAlert]\r\nVersion=2.60.1");
        var dir = Local.TempDir();
        var check = new Check(dir);
        check.Command(CmdType.Init, Local.B64(new CheckArgs
        {
            Callsign = "K1ABC", Version = "2.60.0.0", Application = "JTAlert", UserAgent = "JTAlert", LogDir = dir, OutDir = dir,
            Url = server.Url + "php/getUpdatesV7.php"
        }));

        // TimerStart with an empty payload is enough to trigger one request.
        check.Command(CmdType.TimerStart, string.Empty);

        var file = Path.Combine(dir, "versions.ini");
        Assert.True(Local.WaitFor(() => File.Exists(file) && Local.Read(file) == "[JTAlert]\r\nVersion=2.60.1"));
        var request = server.Requests.Single();
        Assert.Equal("/php/getUpdatesV7.php", request.Path);
        // Only the presence of a key field is checked, not its value.
        Assert.NotEmpty(request.Fields["key"]);
        check.Close();
    }
}
