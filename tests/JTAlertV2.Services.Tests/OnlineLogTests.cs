/*
 * Checks each of the five online log services end to end against a local HttpServer: one Init
 * payload carries the settings any of them reads, an Upload sends one ADIF record, and the test
 * waits for the results file before checking the single request. The services report through that
 * file, so the wait on it is what orders the assertions after the upload.
 */
using JTAlertV2.Core;
using JTAlertV2.Services.OnlineLogs;

namespace JTAlertV2.Services.Tests;

public class OnlineLogTests
{
    private const string Adif = "<call:4>W1AW<band:3>20m<mode:3>FT8<eor>";

    [Theory]
    [InlineData("ClubLog", "api=YOUR_CLUBLOG_API_KEY&email=k1abc@example.org&password=pw&callsign=K1ABC&adif=" + Adif)]
    [InlineData("Eqsl", "EQSL_USER=K1ABC&EQSL_PSWD=pw&ADIFData=" + Adif + "&APP_EQSL_QTH_NICKNAME=Home")]
    [InlineData("HamQth", "c=K1ABC&u=k1abc&p=pw&adif=" + Adif + "&prg=JTAlert&cmd=insert")]
    [InlineData("HrdLog", "Code=code1&Callsign=K1ABC&App=JTAlert&ADIFData=" + Adif)]
    [InlineData("Qrz", "key=api-key&action=insert&adif=" + Adif)]
    public void UploadPostsTheFormAndWritesTheReply(string name, string form)
    {
        // Every request gets the same body, and the test later waits for that text at the end of
        // the results file.
        using var server = new HttpServer(_ => "RESULT=OK");
        var dir = Local.TempDir();
        // Any name not listed, here only "Qrz", falls to the last arm.
        IService log = name switch
        {
            "ClubLog" => new ClubLog(dir),
            "Eqsl" => new Eqsl(dir),
            "HamQth" => new HamQth(dir),
            "HrdLog" => new HrdLog(dir),
            _ => new Qrz(dir),
        };
        // The settings are the union of what all five services read, so each one takes its own
        // fields and ignores the rest; the URL ends in the service name, which the path check
        // below relies on.
        log.Command(CmdType.Init, Local.B64(new
        {
            LoginCallsign = "K1ABC", LoginPassword = "pw", LoginEmail = "k1abc@example.org", LoginUsername = "k1abc",
            QthNickname = "Home", Callsign = "K1ABC", UploadCode = "code1", ApiKey = "api-key", UserAgent = "JTAlert",
            ResultsFile = "result.txt", LogDir = dir, Url = server.Url + name
        }));

        log.Command(CmdType.Upload, Local.B64(Adif));

        var result = Path.Combine(dir, "result.txt");
        Assert.True(Local.WaitFor(() => File.Exists(result) && Local.Read(result).EndsWith("RESULT=OK")));
        var expected = new Dictionary<string, string>();
        // Both sides go through the same parser, so the check compares decoded keys and values
        // rather than encoded text, and does not care whether a field came in the query or the
        // body.
        HttpServer.Parse(form, expected);
        // Single throws unless exactly one request arrived.
        var request = server.Requests.Single();
        Assert.Equal("/" + name, request.Path);
        Assert.Equal(expected, request.Fields);
    }
}
