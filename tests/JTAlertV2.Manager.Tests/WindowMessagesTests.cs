using System.Net;
using System.Net.Sockets;
using System.Text;
using CommunityToolkit.Mvvm.Messaging;
using DdeNet.Client;
using JTAlertV2.Core;
using JTAlertV2.Manager.Window;
using JTAlertV2.Manager.Windows.About;
using JTAlertV2.Manager.Windows.Callsigns;
using JTAlertV2.Manager.Windows.Messaging;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Services.Activity;
using JTAlertV2.Services.Audio;
using JTAlertV2.Services.DxLab;
using JTAlertV2.Services.Tests;
using JTAlertV2.Shared;
using Newtonsoft.Json;

namespace JTAlertV2.Manager.Tests;

/// <summary>
/// The windows' side that loads no WPF type, joined as Program joins it: the services, one messenger the
/// windows would use, and a UDP listener standing in for the main program (RemoteUdpPort1).
/// </summary>
public sealed class WindowMessagesTests : IDisposable
{
    private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "jtalert-window-tests", Guid.NewGuid().ToString("N"))).FullName;
    private readonly UdpClient main = new(new IPEndPoint(IPAddress.Loopback, 0)) { Client = { ReceiveTimeout = 5000 } };
    private readonly StrongReferenceMessenger messenger = new();
    private readonly ActivityService activity;
    private readonly DxLabService dxLab;
    private readonly WindowMessages windows;

    public WindowMessagesTests()
    {
        activity = new ActivityService(dir);
        dxLab = new DxLabService(dir);
        windows = New(messenger);
    }

    private WindowMessages New(IMessenger m) =>
        new(m, dir, dir, ((IPEndPoint)main.Client.LocalEndPoint).Port, activity, dxLab, new Play(dir, 0, m));

    private bool Command(CmdTarget target, CmdType type, string data) => windows.Command(new CmdArgs { Target = target, Type = type, Data = data });

    private string FromManager()
    {
        var from = new IPEndPoint(IPAddress.Any, 0);
        return Encoding.ASCII.GetString(main.Receive(ref from));
    }

    [Fact]
    public void StatusCommandsBecomeTheMessagesTheWindowsListenToAndAnswerTheAboutWindow()
    {
        var got = new List<object>();
        messenger.Register<BandRecord>(got, (_, m) => got.Add(m));
        messenger.Register<DXCallRecord>(got, (_, m) => got.Add(m));
        messenger.Register<FilterChangedMessage>(got, (_, m) => got.Add(m.Value));
        messenger.Register<MessagingSetReceiverMessage>(got, (_, m) => got.Add(m.Value));

        Assert.True(Command(CmdTarget.Manager, CmdType.StatusBand, "20m|2"));
        Assert.True(Command(CmdTarget.Manager, CmdType.StatusDXCall, "K1ABC"));
        Assert.True(Command(CmdTarget.Manager, CmdType.StatusFilter, "True"));
        Assert.True(Command(CmdTarget.Manager, CmdType.StatusMessageCall, "W1AW"));
        Assert.False(Command(CmdTarget.Manager, CmdType.StatusLogged, "x"));    // no window listens: left to Program
        Assert.False(Command(CmdTarget.ActivityWindow, CmdType.StatusBand, "40m"));

        Assert.Equal(new object[] { new BandRecord("20m", 2), new DXCallRecord("K1ABC"), "True", "W1AW" }, got);
        WsjtxStatus status = messenger.Send(new WsjtxStatusRequestMessage()).Response;
        Assert.Equal(("20m", "K1ABC"), (status.Band, status.DXCall));
        Assert.Equal(("K1ABC", Windows.QSOPartner.Models.BandType.B20m), (windows.CallsignInfo.Callsign, windows.CallsignInfo.BandType));
    }

    [Fact]
    public void CallsignCommandsAndEventsGoBackToTheMainProgram()
    {
        messenger.Send(new CallsignCommandMessage("K1ABC", CallsignCommandType.AddWanted1));
        Assert.Equal("CallsignCommand:AddWanted1:K1ABC", FromManager());

        messenger.Send(new CallsignEvent(CallsignEventType.BrowseQrz, "W1AW"));
        Assert.Equal("CallsignEvent:BrowseQrz:W1AW", FromManager());
    }

    [Fact]
    public void MessagesSentAndReceivedAreListedStoredAndDeletedWithTheirContact()
    {
        messenger.Send(new MessagingMessageToSend(new MessageModel { Sender = "N0CALL", Receiver = "K1ABC", Text = "hello", IsSentByMe = true, Id = Guid.NewGuid() }));
        string sent = FromManager();
        Assert.True(Command(CmdTarget.MessagingWindow, CmdType.Store, Local.B64(new MessageModel { Sender = "W1AW", SenderName = "Hiram", Receiver = "N0CALL", Text = "hi", Id = Guid.NewGuid() })));
        messenger.Send(new MessagingSaveReusableMessage("73"));

        Assert.Equal("hello", JsonConvert.DeserializeObject<MessageModel>(Encoding.UTF8.GetString(Convert.FromBase64String(sent.Substring("MessageToSend:".Length)))).Text);
        Assert.Equal(new[] { "K1ABC : ", "W1AW : Hiram" }, windows.Messaging.Contacts.Select(c => c.ToString()));
        Assert.Equal(new[] { "K1ABC" }, windows.Messaging.Receivers);

        messenger.Send(new MessagingDeleteContactMessages("K1ABC", false));
        Assert.Equal(new[] { "W1AW : Hiram" }, windows.Messaging.Contacts.Select(c => c.ToString()));

        // What the repository kept is what the next start lists.
        MessagingData again = New(new StrongReferenceMessenger()).Messaging;
        Assert.Equal(new[] { "hi" }, again.Messages.Select(m => m.Text));
        Assert.Equal(new[] { "73" }, again.SavedMessages);
    }

    [Fact]
    public void ActivityDataFillsTheWindowsDataAndFiltersAndDxlabCommandsReachTheirServices()
    {
        string counts = string.Join(",", Enumerable.Range(0, 19).Select(i => i == 8 ? "3|1500" : "0|0"));
        windows.OnActivityData(activity, new ActivityServiceEventArgs { ModeData = counts, Mode = "FT8" });
        var heat = new ActivityBandHeat();
        heat.Add(counts);
        windows.OnActivityData(activity, new ActivityServiceEventArgs { HeatData = heat });
        Assert.Equal(("3", "+1K", 1500), (windows.ActivityData.Band20m.Mode4Tx, windows.ActivityData.Band20m.Mode4Rx, windows.BandHeat.Band20m));

        // The service downloads from 127.0.0.1 on a port where nothing listens.
        activity.Command(CmdType.Init, Local.B64(new { HostIp = "127.0.0.1", HostPort = ManagerProcess.FreePort(), OutDir = dir, Interval = 3600 }));
        messenger.Send(new ActivityFilterMessage(new ActivityModesState(), FilterContinent.EU));
        Assert.True(Local.WaitFor(() => activity.GetStatus().Contains("started")));   // stopped while a download runs

        while (DdeClient.Executed.TryDequeue(out _)) { }
        dxLab.Command(CmdType.Init, Local.B64(new DxLabServiceArgs()));
        messenger.Send(new DxlabCommandMessage(DxlabTarget.DxView, DxlabCommandType.Lookup, "K1ABC"));
        Assert.True(DdeClient.Executed.TryDequeue(out var executed));
        Assert.Equal(("DXView", "003lookupK1ABC"), (executed.Item1, executed.Item3));
    }

    public void Dispose()
    {
        activity.Close();
        main.Close();
        Directory.Delete(dir, true);
    }
}
