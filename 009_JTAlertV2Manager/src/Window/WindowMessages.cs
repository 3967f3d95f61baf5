using System.Net;
using System.Net.Sockets;
using System.Text;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using JTAlertV2.Manager.Windows.About;
using JTAlertV2.Manager.Windows.Activity;
using JTAlertV2.Manager.Windows.BandHeat;
using JTAlertV2.Manager.Windows.Callsigns;
using JTAlertV2.Manager.Windows.Messaging;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Manager.Windows.QSOPartner.Models;
using JTAlertV2.Services.Activity;
using JTAlertV2.Services.Audio;
using JTAlertV2.Services.DxLab;
using JTAlertV2.Services.Repository;
using JTAlertV2.Shared;
using NLog;

namespace JTAlertV2.Manager.Window;

/// <summary>
/// The window side that loads no WPF type, so it runs from the start: the Status commands become the
/// messages the windows listen to; the data the windows show is kept here (Activity band data and heat,
/// the messaging lists, the DX call); and what the windows send that needs no window is answered here,
/// this being the one recipient of each: the services, the messaging repository, or the main program,
/// one UDP datagram "&lt;name&gt;:&lt;data&gt;" to 127.0.0.1:remoteUdpPort (the form of the other replies).
/// </summary>
public sealed class WindowMessages
{
    private readonly Logger log;
    private readonly int remoteUdpPort;
    private readonly ActivityService activity;
    private readonly DxLabService dxLab;
    private readonly Play play;
    private readonly Lazy<MessagingData> messaging;
    private MessagingSqliteRepository repository;

    public WindowMessages(IMessenger messenger, string logDir, string outDir, int remoteUdpPort, ActivityService activity, DxLabService dxLab, Play play)
    {
        log = NLogManager.Init(typeof(WindowMessages).FullName, logDir);
        LogDir = logDir;
        Messenger = messenger;
        this.remoteUdpPort = remoteUdpPort;
        this.activity = activity;
        this.dxLab = dxLab;
        this.play = play;
        messaging = new Lazy<MessagingData>(() => LoadMessaging(Path.Combine(outDir ?? string.Empty, "Messaging.sqlite")));

        messenger.Register<WindowMessages, WsjtxStatusRequestMessage>(this, static (r, m) => m.Reply(r.Status));
        messenger.Register<WindowMessages, CallsignCommandMessage>(this, static (r, m) => r.Reply("CallsignCommand", $"{m.CommandType}:{m.Callsign}"));
        messenger.Register<WindowMessages, CallsignEvent>(this, static (r, m) => r.Reply("CallsignEvent", $"{m.Type}:{m.Value}"));
        messenger.Register<WindowMessages, ActivityFilterMessage>(this, static (r, m) => r.Filter(m.ActivityModesState, m.FilterContinent));
        messenger.Register<WindowMessages, DxlabCommandMessage>(this, static (r, m) => r.Try(() => r.dxLab.Command(CmdType.Execute, B64(m))));
        messenger.Register<WindowMessages, PlaySoundMessage>(this, static (r, m) => r.Try(() => r.play.Command(CmdType.Play, B64(m.Value))));
        messenger.Register<WindowMessages, PlaySoundsMessage>(this, static (r, m) => r.Try(() => r.play.Command(CmdType.Store, B64(m.Value))));
        messenger.Register<WindowMessages, MessagingMessageToSend>(this, static (r, m) => r.Try(() =>
        {
            r.AddMessage(m.Value);
            r.Reply("MessageToSend", B64(m.Value));
        }));
        messenger.Register<WindowMessages, MessagingCallsignCheck>(this, static (r, m) => r.Reply("CallsignCheck", m.Value));
        messenger.Register<WindowMessages, MessagingDeleteMessage>(this, static (r, m) => r.Try(() =>
            r.Messages(d => d.Messages.Remove(m.Value), s => s.DeleteMessage(m.Value.Id))));
        messenger.Register<WindowMessages, MessagingDeleteAllMessages>(this, static (r, m) => r.Try(() =>
            r.Messages(d => d.Messages.Clear(), s => s.DeleteAllMessages())));
        messenger.Register<WindowMessages, MessagingDeleteContactMessages>(this, static (r, m) => r.Try(() => r.DeleteContact(m.Callsign, m.IsMyCallsign)));
        messenger.Register<WindowMessages, MessagingSaveReusableMessage>(this, static (r, m) => r.Try(() => r.SavedMessages(d => d.AddItem(m.Value), s => s.SaveReusableMessage(m.Value))));
        messenger.Register<WindowMessages, MessagingDeleteReusableMessage>(this, static (r, m) => r.Try(() => r.SavedMessages(d => d.Remove(m.Value), s => s.DeleteReusableMessage(m.Value))));
    }

    public IMessenger Messenger { get; }

    public string LogDir { get; }

    /// <summary>
    /// What the About window asks for on load (WsjtxStatusRequestMessage): the last band, mode and DX call.
    /// </summary>
    public WsjtxStatus Status { get; } = new();

    public ActivityData ActivityData { get; } = new();

    public ActivityBandHeat BandHeat { get; } = new();

    /// <summary>
    /// The BandHeat window's config once it has been opened: its animation settings drive the blink.
    /// </summary>
    public BandHeatConfig BandHeatConfig { get; set; }

    /// <summary>
    /// The DX call the QSO partner (DX Call) window shows, kept in step with the Status commands.
    /// </summary>
    public CallsignInfo CallsignInfo { get; } = new();

    /// <summary>
    /// Messages, contacts, receivers and saved texts, read from OutDir/Messaging.sqlite on first use.
    /// </summary>
    public MessagingData Messaging => messaging.Value;

    /// <summary>
    /// The commands that carry window data without needing a window: Manager Status* ("value[|radio]",
    /// radio 1 by default) and MessagingWindow Store (a received message, Base64 JSON of MessageModel) and
    /// Check (the online status asked for by MessagingCallsignCheck: True, False, else unknown). False for
    /// any other command (StatusLogged and StatusIgnored included: no window listens for them).
    /// </summary>
    public bool Command(CmdArgs cmd)
    {
        if (cmd.Target == CmdTarget.MessagingWindow && cmd.Type == CmdType.Store)
        {
            if (!cmd.Data.IsBase64()) log.Error("Not Base64 {Data}", cmd.Data);
            else AddMessage(cmd.Data.Base64Decode().JsonDeserialize<MessageModel>());
            return true;
        }

        if (cmd.Target == CmdTarget.MessagingWindow && cmd.Type == CmdType.Check)
        {
            Messenger.Send(new MessagingCallsignStatus(bool.TryParse(cmd.Data, out bool online) ? online : null));
            return true;
        }

        if (cmd.Target is not (CmdTarget.Manager or CmdTarget.Controller)) return false;

        string[] v = cmd.Data.Split('|');
        int radio = v.Length > 1 && int.TryParse(v[1], out int r) ? r : 1;
        switch (cmd.Type)
        {
            case CmdType.StatusBand:
                Status.Band = v[0];
                CallsignInfo.BandType = Enum.TryParse("B" + v[0], true, out BandType band) ? band : BandType.Unknown;
                Messenger.Send(new BandRecord(v[0], radio));
                return true;
            case CmdType.StatusMode:
                Status.Mode = v[0];
                CallsignInfo.Mode = v[0];
                Messenger.Send(new ModeRecord(v[0], radio));
                return true;
            case CmdType.StatusDXCall:
                Status.DXCall = v[0];
                CallsignInfo.Callsign = v[0];
                Messenger.Send(new DXCallRecord(v[0], radio));
                return true;
            case CmdType.StatusFilter:
                Messenger.Send(new FilterChangedMessage(cmd.Data));
                return true;
            case CmdType.StatusMessageCall:
                Messenger.Send(new MessagingSetReceiverMessage(cmd.Data));
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The Activity service's downloads: its status, each mode's 19 "tx|rx" band counts (one continent
    /// filter at a time, so the latest wins) and the heat summed over the modes.
    /// </summary>
    public void OnActivityData(object sender, ActivityServiceEventArgs e) => Try(() =>
    {
        if (e.StatusData != null)
        {
            ActivityData.SetStatus(e.StatusData);
        }
        else if (e.ModeData != null)
        {
            ActivityData.SetNewData(ActivityBandData.StringToModeType(e.Mode), e.ModeData.Split(','));
        }
        else if (e.HeatData is ActivityBandHeat heat)
        {
            BandHeat.SetNewData(heat);
            if (BandHeatConfig is { IsAnimated: true } c) BandHeat.SetAnimation(heat, c.AnimateHeatThreshold, c.AnimateDuration);
        }
    });

    /// <summary>
    /// The Activity window's modes and continent become the service's next download (Lookup).
    /// </summary>
    public void Filter(ActivityModesState modes, FilterContinent continent) =>
        Try(() => activity.Command(CmdType.Lookup, B64((modes, continent))));

    private MessagingData LoadMessaging(string file)
    {
        repository = new MessagingSqliteRepository(new FileInfo(file));
        var d = new MessagingData();
        foreach (MessageModel m in repository.GetMessages()) d.Messages.Add(m);
        foreach (ContactModel c in repository.GetContacts())
        {
            d.Contacts.Add(c);
            d.Receivers.AddItem(c.Callsign);
        }

        foreach (string text in repository.GetReusableMessages()) d.SavedMessages.Add(text);
        return d;
    }

    /// <summary>
    /// A message sent or received: kept in the list and the repository, its other party a contact (and,
    /// for a message sent, a receiver to pick again).
    /// </summary>
    private void AddMessage(MessageModel m)
    {
        Messages(d => d.Messages.Add(m), s => s.SaveMessage(m));
        MessagingData data = Messaging;
        string contact = m.IsSentByMe ? m.Receiver : m.Sender;
        lock (data.ContactsLockObject)
        {
            if (!data.Contacts.Any(c => c.Callsign == contact)) data.Contacts.Add(new ContactModel(contact, m.IsSentByMe ? null : m.SenderName));
        }

        if (!m.IsSentByMe) return;
        lock (data.ReceiversLockObject)
        {
            data.Receivers.AddItem(contact);
        }
    }

    /// <summary>
    /// As the repository deletes: for the user's own call only the notes to self, else every message to
    /// or from the contact; the contact goes with them.
    /// </summary>
    private void DeleteContact(string callsign, bool isMyCallsign)
    {
        Messages(d =>
        {
            foreach (MessageModel m in d.Messages.Where(m => isMyCallsign ? m.Sender == callsign && m.Receiver == callsign : m.Sender == callsign || m.Receiver == callsign).ToList())
            {
                d.Messages.Remove(m);
            }
        }, s => s.DeleteContactMessages(callsign, isMyCallsign));
        MessagingData data = Messaging;
        lock (data.ContactsLockObject)
        {
            foreach (ContactModel c in data.Contacts.Where(c => c.Callsign == callsign).ToList()) data.Contacts.Remove(c);
        }
    }

    /// <summary>
    /// The list and the repository change under the list's lock, so the window sees both or neither.
    /// </summary>
    private void Messages(Action<MessagingData> list, Action<MessagingSqliteRepository> store)
    {
        MessagingData data = Messaging;
        lock (data.MessagesLockObject)
        {
            list(data);
            store(repository);
        }
    }

    private void SavedMessages(Action<ICollection<string>> list, Action<MessagingSqliteRepository> store)
    {
        MessagingData data = Messaging;
        lock (data.SavedMessagesLockObject)
        {
            list(data.SavedMessages);
            store(repository);
        }
    }

    private void Reply(string name, string data)
    {
        try
        {
            using var client = new UdpClient();
            byte[] bytes = Encoding.ASCII.GetBytes($"{name}:{data}");
            client.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, remoteUdpPort));
        }
        catch (Exception ex)
        {
            log.Error(ex, "Reply {Name}", name);
        }
    }

    /// <summary>
    /// A window's message is answered on the window's thread: a failure is logged, never thrown back at it.
    /// </summary>
    private void Try(Action action)
    {
        try
        {
            action();
        }
        catch (Exception ex)
        {
            log.Error(ex, "Window message");
        }
    }

    private static string B64(object value) => Convert.ToBase64String(Encoding.UTF8.GetBytes(value.JsonSerialize()));
}
