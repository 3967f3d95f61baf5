using DdeNet.Client;
using JTAlertV2.Core;
using JTAlertV2.Services.DxLab;

namespace JTAlertV2.Services.Tests;

public class DxLabTests
{
    private static string Message(DxlabTarget target, DxlabCommandType type, string data) =>
        Local.B64(new DxlabCommandMessage(target, type, data));

    [Fact]
    public void ExecuteBuildsTheDdeCommandForEachProgramAndCommandType()
    {
        while (DdeClient.Executed.TryDequeue(out _)) { }
        var service = new DxLabService(Local.TempDir());
        service.Command(CmdType.Execute, Message(DxlabTarget.DXK, DxlabCommandType.Lookup, "K1ABC")); // before Init: refused
        service.Command(CmdType.Init, Local.B64(new DxLabServiceArgs()));

        service.Command(CmdType.Execute, Message(DxlabTarget.DXK, DxlabCommandType.Lookup, "K1ABC"));
        service.Command(CmdType.Execute, Message(DxlabTarget.DXK, DxlabCommandType.Lookup, " "));
        service.Command(CmdType.Execute, Message(DxlabTarget.SC, DxlabCommandType.PostSpot, "<call:4>W1AW<freq:5>14074"));
        service.Command(CmdType.Execute, Message(DxlabTarget.PF, DxlabCommandType.Lookup, "K1ABC"));
        service.Command(CmdType.Execute, Message(DxlabTarget.DXV, DxlabCommandType.Lookup, "K1ABC"));
        service.Command(CmdType.Execute, Message(DxlabTarget.DXV, DxlabCommandType.RotateSP, "45"));
        service.Command(CmdType.Execute, Message(DxlabTarget.DXV, DxlabCommandType.RotateLP, "225"));
        service.Command(CmdType.Execute, Message(DxlabTarget.LaunchCheck, DxlabCommandType.FindCall, "W1AW")); // the 002 names
        service.Command(CmdType.Execute, "not base64!");

        Assert.Equal(new[]
        {
            ("DXKeeper", "DDEServer", "001filterlog<filterexpression:12>call=\"K1ABC\"<filtercaption:15>QSOs with K1ABC"),
            ("DXKeeper", "DDEServer", "001check"),
            ("SpotCollector", "DDEServer", "004conveyspot<call:4>W1AW<freq:5>14074"),
            ("Pathfinder", "DDEServer", "002getqslinfo<CALLSIGN:5>K1ABC"),
            ("DXView", "DDEServer", "003lookupK1ABC"),
            ("DXView", "DDEServer", "003selectbearing45"),
            ("DXView", "DDEServer", "003rotatesp"),
            ("DXView", "DDEServer", "003selectbearing225"),
            ("DXView", "DDEServer", "003rotatelp"),
            ("DXKeeper", "DDEServer", "001filterlog<filterexpression:11>call=\"W1AW\"<filtercaption:14>QSOs with W1AW"),
        }, DdeClient.Executed.ToArray());
        Assert.Throws<ArgumentOutOfRangeException>(() =>
            service.Command(CmdType.Execute, Message(DxlabTarget.SC, DxlabCommandType.Lookup, "K1ABC")));
        service.Close();
    }
}
