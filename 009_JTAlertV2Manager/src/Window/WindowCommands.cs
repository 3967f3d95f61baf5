/*
 * Routes window commands to the WPF windows and answers the window messages that need the windows'
 * own types. Command first calls Start, which runs its setup only once: it keeps the shared
 * WindowMessages, the logger and the status callback, and registers the messenger handlers.
 * Decode-cleared commands and the Callsigns Store and Clear commands are handled directly. Any
 * other command looks up the Entry for its target and acts on that Entry's window. Opening a
 * window records the arguments and config file on its Entry and runs the Entry's open delegate on
 * a worker task, where Read loads the config that Write later saves. The Callsigns panels are
 * shared ViewCollection lists, each with its own lock; AddCallsign fills them, and ClearPanels and
 * Remove empty them.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using JTAlertV2.Manager.Alert;
using JTAlertV2.Manager.Windows;
using JTAlertV2.Manager.Windows.About;
using JTAlertV2.Manager.Windows.Activity;
using JTAlertV2.Manager.Windows.AlertStatus;
using JTAlertV2.Manager.Windows.BandHeat;
using JTAlertV2.Manager.Windows.Callsigns;
using JTAlertV2.Manager.Windows.Callsigns.Config;
using JTAlertV2.Manager.Windows.Callsigns.Helpers;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Manager.Windows.Callsigns.ViewModels;
using JTAlertV2.Manager.Windows.Decodes.Config;
using JTAlertV2.Manager.Windows.Messaging;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Manager.Windows.QSOPartner.Config;
using JTAlertV2.Manager.Windows.Spotters.Config;
using JTAlertV2.Manager.Windows.Spotters.Models;
using JTAlertV2.Services.Wsjtx;
using JTAlertV2.Shared;
using Microsoft.Win32;
using NLog;

namespace JTAlertV2.Manager.Window;

/// <summary>
/// The window commands and the window messages that touch WPF types. Program reaches this only through
/// one method that is not inlined, so under Mono nothing here loads until a window command arrives.
/// WindowOpen takes the Base64 JSON of AppArgs (its Key must be its ApiKey()); the window's config is
/// ConfigDir/ConfigFile (ConfigDir/&lt;window&gt;.config when none is named), read when the window opens
/// and written on the window's ConfigWrite and close.
/// </summary>
internal static class WindowCommands
{
    /// <summary>
    /// The messenger token for layout messages to and from the Callsigns window. The registration
    /// in Start and the messages sent back in OnLayout and Load all use it, so they share one
    /// channel.
    /// </summary>
    private const string CallsignsToken = "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}";
    private const string LayoutFilter = "Callsigns layout (*.callsigns.layout)|*.callsigns.layout";
    /// <summary>
    /// Used as the lock for Start's one-time setup and as the recipient object of every messenger
    /// registration made there.
    /// </summary>
    private static readonly object Me = new();
    /// <summary>
    /// Built once from the comma-separated User.FfmaGrids; only Alert_FFMA_Grid panels test decodes
    /// against it.
    /// </summary>
    private static readonly HashSet<string> FfmaGrids = new(User.FfmaGrids.Split(','));
    /// <summary>
    /// The same SpottersInfo is passed to every opening of the Spotters window, so its contents
    /// outlive a close and reopen.
    /// </summary>
    private static readonly SpottersInfo SpotterList = new();
    /// <summary>
    /// log, wm and managerStatus stay null until the first Command runs Start.
    /// </summary>
    private static Logger log;
    private static WindowMessages wm;
    private static Func<string> managerStatus;
    /// <summary>
    /// One ViewCollection per Callsigns panel, created on the first Callsigns open and kept
    /// afterwards. It is null until then, and AddCallsign, ClearPanels and Remove all treat null as
    /// nothing to do.
    /// </summary>
    private static List<ViewCollection> views;
    /// <summary>
    /// The arguments of the latest WindowOpen command that passed the key check. A window opened by
    /// a WindowOpen message without settings of its own borrows them.
    /// </summary>
    private static AppArgs lastArgs;

    /// <summary>
    /// Callsigns must stay first in Entries, because this indexes position 0.
    /// </summary>
    private static Entry CallsignsEntry => Entries[0];

    /// <summary>
    /// Each window by the name its messages carry ("Activity {615B...}"); Spotters has no CmdTarget and
    /// opens only through its WindowOpen message.
    /// </summary>
    private static readonly Entry[] Entries =
    {
        new("Callsigns", CmdTarget.CallsignsWindow, () => Callsigns.Singleton.Instance, e =>
        {
            // Once the Callsigns window exists, Read returns the config already held on the Entry
            // rather than rereading the file.
            CallsignsConfig c = Read<CallsignsConfig>(e);
            LayoutHelper.LayoutDir = e.Args.LayoutDir;
            // A layout config without its own folder takes the folder from the opening arguments.
            if (string.IsNullOrEmpty(c.Layout.Dir)) c.Layout.Dir = e.Args.LayoutDir;
            // Sized from the panel count of the first config opened and never rebuilt. AddCallsign
            // pairs views[i] with c.Panels.View[i], so the two counts are expected to match.
            views ??= Enumerable.Range(0, c.Panels.Count).Select(_ => new ViewCollection()).ToList();
            Callsigns.Singleton.Open(c, views, e.Args.Instance, wm.Messenger, e.Args.JTAppType);
        }),
        new("Activity", CmdTarget.ActivityWindow, () => Activity.Singleton.Instance, e =>
        {
            // The Activity window opens with its data flagged as testing or not, taken from the
            // arguments.
            ActivityConfig c = Read<ActivityConfig>(e);
            wm.ActivityData.IsTesting = e.Args.IsTesting;
            Activity.Singleton.Open(c, wm.ActivityData, wm.Messenger, e.Args.JTAppType);
            // Sends the window's saved modes and continent to the Activity service as a Lookup, so
            // downloads follow the window's filter from the start.
            wm.Filter(c.ModeVisible, c.ContinentFilter);
        }),
        new("Decodes", CmdTarget.DecodesWindow, () => Decodes.Singleton.Instance, e =>
            Decodes.Singleton.Open(Read<DecodesConfig>(e), wm.Messenger, e.Args.JTAppType)),
        new("Messaging", CmdTarget.MessagingWindow, () => Messaging.Singleton.Instance, e =>
        {
            // Opens with the window's saved sender, or with the callsign from the arguments when
            // none is saved.
            MessagingConfig c = Read<MessagingConfig>(e);
            if (string.IsNullOrEmpty(c.Sender)) c.Sender = e.Args.Callsign;
            MessagingData d = wm.Messaging;
            // Each list goes in with its lock object, so the window and WindowMessages lock the
            // same objects around the same lists.
            Messaging.Singleton.Open(c, d.Messages, d.MessagesLockObject, d.Receivers, d.ReceiversLockObject, d.Contacts, d.ContactsLockObject,
                d.SavedMessages, d.SavedMessagesLockObject, wm.Messenger, e.Args.JTAppType);
        }),
        new("QsoPartner", CmdTarget.DXCallWindow, () => QSOPartner.Singleton.Instance, e =>
            QSOPartner.Singleton.Open(Read<QSOPartnerConfig>(e), wm.Messenger, e.Args.Instance, wm.CallsignInfo, e.Args.JTAppType)),
        new("AlertStatus", CmdTarget.AlertStatusWindow, () => AlertStatus.Singleton.Instance, e =>
            AlertStatus.Singleton.Open(Read<AlertStatusConfig>(e), wm.Messenger, e.Args.JTAppType, e.Args.IsAllowDarkTheme)),
        new("BandHeat", CmdTarget.BandHeatWindow, () => BandHeat.Singleton.Instance, e =>
        {
            // Kept on WindowMessages so OnActivityData can read the animation settings when heat
            // data arrives.
            wm.BandHeatConfig = Read<BandHeatConfig>(e);
            BandHeat.Singleton.Open(wm.BandHeatConfig, wm.BandHeat, wm.Messenger, e.Args.JTAppType);
        }),
        new("About", CmdTarget.AboutWindow, () => About.Singleton.Instance, e => About.Singleton.Open(Read<AboutConfig>(e), AboutData(e.Args))),
        new("Spotters", CmdTarget.None, () => Spotters.Singleton.Instance, e =>
            Spotters.Singleton.Open(Read<SpottersConfig>(e), wm.Messenger, SpotterList, e.Args.JTAppType)),
    };

    /// <summary>
    /// A window target's command (WindowOpen ... WindowsToPrimaryDisplay; CallsignsWindow also Store, a
    /// callsign line, and Clear), or a DecodesCleared command (Manager or CallsignsWindow), which clears
    /// the panels whose calls are not persisted.
    /// </summary>
    public static void Command(CmdArgs cmd, WindowMessages windowMessages, Func<string> status)
    {
        // Every command passes through Start; only the first call does any setup.
        Start(windowMessages, status);
        switch (cmd.Type)
        {
            // These four cleared types are handled whatever the target, and they leave persisted
            // panels as they are.
            case CmdType.WsjtxDecodesCleared or CmdType.NewPeriodDecodesCleared or CmdType.BandChangeDecodesCleared or CmdType.ModeChangeDecodesCleared:
                ClearPanels(NotPersisted);
                return;
            // Store and Clear are handled here only for Callsigns. Aimed at another window, they
            // fall through to the entry lookup, match no case below, and are logged as unhandled.
            case CmdType.Store when cmd.Target == CmdTarget.CallsignsWindow:
                AddCallsign(cmd.Data);
                return;
            case CmdType.Clear when cmd.Target == CmdTarget.CallsignsWindow:
                ClearPanels(_ => true);
                return;
        }

        // The None check keeps a None target from matching Spotters, so such a command is logged
        // as having no window.
        Entry e = Entries.FirstOrDefault(x => x.Target == cmd.Target && cmd.Target != CmdTarget.None);
        if (e == null)
        {
            log.Warn("No window : {Target} {Type}", cmd.Target, cmd.Type);
            return;
        }

        System.Windows.Window w = e.Instance();
        switch (cmd.Type)
        {
            case CmdType.WindowOpen:
                // WindowOpen data must be Base64 of the AppArgs JSON; anything else is logged and
                // dropped.
                if (!cmd.Data.IsBase64())
                {
                    log.Error("Not Base64 {Data}", cmd.Data);
                    return;
                }

                AppArgs args = cmd.Data.Base64Decode().JsonDeserialize<AppArgs>();
                // The decoded arguments must carry the key that ApiKey() gives for them. On a
                // mismatch nothing changes, lastArgs included.
                if (args.Key != args.ApiKey())
                {
                    log.Error("Key mismatch : {Window} not opened ({Callsign}, instance {Instance})", e.Name, args.Callsign, args.Instance);
                    return;
                }

                lastArgs = args;
                // Passing true lets the ConfigFile named in the arguments be used when one is
                // given.
                Open(e, args, true);
                break;
            case CmdType.WindowShow:
                w.WinShow();
                break;
            case CmdType.WindowClose:
                w.WinClose();
                // Saves the config object the window was opened with to the Entry's file. A window
                // never opened in this run has no Config or File, so nothing is written.
                Write(e);
                break;
            case CmdType.WindowHide:
                w.WinHide();
                break;
            case CmdType.WindowMinimize:
                w.WinMinimize();
                break;
            case CmdType.WindowRestore:
                w.WinRestore();
                break;
            case CmdType.WindowForward:
                w.WinForward();
                break;
            case CmdType.WindowsToPrimaryDisplay:
                // Moves the window to the top-left corner of the primary display's work area.
                w.WinMove(SystemParameters.WorkArea.Left, SystemParameters.WorkArea.Top);
                break;
            default:
                log.Warn("Unhandled : {Target} {Type} {Data}", cmd.Target, cmd.Type, cmd.Data);
                break;
        }
    }

    /// <summary>
    /// Manager Close: every open window is closed and every config written.
    /// </summary>
    public static void CloseAll()
    {
        // Covers windows never opened too; Write skips any Entry without a config or file.
        foreach (Entry e in Entries)
        {
            e.Instance().WinClose();
            Write(e);
        }
    }

    /// <summary>
    /// The first window command registers the answers that touch the windows' own types.
    /// </summary>
    private static void Start(WindowMessages windowMessages, Func<string> status)
    {
        lock (Me)
        {
            // Later calls return here, so the windowMessages and status passed with later commands
            // are ignored.
            if (wm != null) return;
            log = NLogManager.Init(typeof(WindowCommands).FullName, windowMessages.LogDir);
            wm = windowMessages;
            managerStatus = status;

            IMessenger m = wm.Messenger;
            // A C# foreach variable is fresh on each pass, so each lambda reports its own token.
            foreach (MessageToken token in new[] { MessageToken.ConfigWrite, MessageToken.WindowClose, MessageToken.WindowOpen, MessageToken.WindowMinimize, MessageToken.WindowRestore })
            {
                // The message's Value is the sender name that OnWindowOperation matches against
                // the Entry names.
                m.Register<object, WidowOperationMessage, MessageToken>(Me, token, (_, msg) => OnWindowOperation(token, msg.Value));
            }

            // Wrapped in Try, so a failure in a file dialog or in layout reading or writing is
            // logged, not thrown back at the window.
            m.Register<object, LayoutOperationMessage, string>(Me, CallsignsToken, (_, msg) => Try(() => OnLayout(msg)));
            // A reply to a decode goes out through WsjtxDataHelper with the decode's Id and the
            // Ctrl and Alt key states.
            m.Register<object, CallsignWsjtxReplyMessage>(Me, (_, msg) => Try(() => new WsjtxDataHelper().Send(msg.CallVM.Decode.Id, msg.IsCtrlKey, msg.IsAltKey)));
            m.Register<object, CallsignsClearAllCallsignsMessage>(Me, (_, _) => ClearPanels(_ => true));
            m.Register<object, CallsignsClearNonPersistedCallsignsMessage>(Me, (_, _) => ClearPanels(NotPersisted));
            // Clears only the panel whose index equals the message's Value.
            m.Register<object, CallsignsClearCallsignsViewMessage>(Me, (_, msg) => ClearPanels(i => i == msg.Value));
            m.Register<object, CallsignsRemoveCallsignMessage>(Me, (_, msg) => Remove(msg.Value));
        }
    }

    private static void Open(Entry e, AppArgs args, bool ownFile)
    {
        // Args stay on the Entry after the window closes, so a later WindowOpen message can reopen
        // it with them.
        e.Args = args;
        // For example, ConfigDir "cfg" with no ConfigFile gives cfg/Activity.config. With ownFile
        // false, as when borrowing lastArgs, the name is always <Name>.config, even when a
        // ConfigFile is named.
        e.File = new FileInfo(Path.Combine(args.ConfigDir ?? string.Empty, ownFile && !string.IsNullOrEmpty(args.ConfigFile) ? args.ConfigFile : $"{e.Name}.config"));
        // Off the command listener: a missing config shows a message box until it is answered.
        Task.Run(() => Try(() => e.Open(e)));
    }

    /// <summary>
    /// The config of a window being opened; an open window keeps the one it was built with.
    /// </summary>
    private static T Read<T>(Entry e) where T : class, new()
    {
        // The file is read only when the window does not exist yet or the stored config is of
        // another type. Reopening a live window keeps the config in memory and ignores any change
        // to the file.
        if (e.Instance() == null || e.Config is not T config)
        {
            // Reads from the File that Open sets, so Open must run before any open delegate.
            config = Configuration.ReadConfigFile<T>(e.File);
            e.Config = config;
        }

        return config;
    }

    private static void Write(Entry e)
    {
        // Write errors are logged through Try and never thrown.
        if (e.Config != null && e.File != null) Try(() => Configuration.WriteConfigFile(e.File, e.Config));
    }

    /// <summary>
    /// ConfigWrite and WindowClose write the window's config; WindowOpen opens the named window (with the
    /// settings it was last opened with, else the last window's, in its own &lt;window&gt;.config);
    /// WindowMinimize and WindowRestore act on it.
    /// </summary>
    private static void OnWindowOperation(MessageToken token, string sender)
    {
        // The name must be followed by a space, as in "Activity {...}", so only the whole first
        // word of the sender counts. A null sender matches no Entry.
        Entry e = Entries.FirstOrDefault(x => sender?.StartsWith(x.Name + " ", StringComparison.Ordinal) == true);
        if (e == null)
        {
            log.Warn("No window : {Sender} {Token}", sender, token.Name);
        }
        else if (token == MessageToken.ConfigWrite || token == MessageToken.WindowClose)
        {
            Write(e);
        }
        else if (token == MessageToken.WindowOpen)
        {
            // A window opened by a message needs settings from an earlier WindowOpen command,
            // either its own or another window's.
            if (e.Args == null && lastArgs == null) log.Warn("No window settings yet : {Window} not opened", e.Name);
            else Open(e, e.Args ?? lastArgs, e.Args != null);
        }
        else if (token == MessageToken.WindowMinimize)
        {
            e.Instance().WinMinimize();
        }
        else
        {
            e.Instance().WinRestore();
        }
    }

    /// <summary>
    /// One decode for the Callsigns window (002's line of at least 85 '|' fields): into each visible
    /// panel whose view type takes it, as a new call or an update of the same callsign there (moved to
    /// the end); every copy shares one Id, so a remove reaches them all. Dropped while no Callsigns window
    /// has been opened.
    /// </summary>
    private static void AddCallsign(string line)
    {
        // Both a Callsigns config and the panel lists must exist, which means the Callsigns window
        // has been opened at least once in this run.
        if (CallsignsEntry.Config is not CallsignsConfig c || views == null) return;
        // The model comes back null when the line cannot be parsed.
        CallVM cm = CallsignModelHelper.ConvertStringToCallsignModel(line, c, out _);
        if (cm == null)
        {
            log.Warn("Not a callsign line : {Line}", line);
            return;
        }

        // A decode caught by the window's filter reaches no panel.
        if (cm.IsFiltered(c.Filter)) return;
        bool used = false;
        // The same index i is used for views and for c.Panels.View.
        for (int i = 0; i < views.Count; i++)
        {
            PanelView p = c.Panels.View[i];
            if (!p.IsVisible || !IsInView(cm, p.ViewType, c)) continue;
            lock (views[i].LockObject)
            {
                ObservableCollection<CallVM> list = views[i].Collection;
                // The callsign is matched only within this one panel.
                CallVM call = list.FirstOrDefault(x => x.Decode.Callsign == cm.Decode.Callsign);
                if (call != null)
                {
                    // The existing call is updated, then taken out so the Add below puts it last,
                    // which keeps the latest decode at the end.
                    call.UpdateFrom(cm);
                    list.Remove(call);
                }
                else
                {
                    // Each panel shows its own copy, drawn for its display type.
                    call = used ? CallsignModelHelper.ConvertStringToCallsignModel(line, c, out _) : cm;
                    // New copies take the first model's Id, so Remove with that Id clears the call
                    // from every panel. A decode shown in panels 0 and 2 puts cm in panel 0 and a
                    // fresh parse with cm's Id in panel 2. An updated existing call keeps its own
                    // Id.
                    call.Id = cm.Id;
                    used = true;
                }

                // The call takes the persisted setting of the panel it is in.
                call.IsPersisted = p.IsPersisted;
                // The call is redrawn for this panel's display type and view type.
                CallsignModelHelper.RefreshCallVM(call, c, p.CallDisplayType, p.ViewType);
                list.Add(call);
            }
        }
    }

    /// <summary>
    /// A view type not listed gives false, so a panel of that type never receives decodes.
    /// </summary>
    private static bool IsInView(CallVM c, ViewType viewType, CallsignsConfig config) => viewType switch
    {
        ViewType.All_Decodes => true,
        ViewType.Decodes_DX => c.IsDecodeDX(),
        ViewType.Decodes_Local => c.IsDecodeLocal(),
        ViewType.Decodes_CQ => c.IsDecodeCQ(config.IsCqViewIncludeDirected, config.IsCqViewIncludeRR73),
        ViewType.Decodes_CQDX => c.IsDecodeCQDX(),
        ViewType.Decodes_B4 => c.IsB4(),
        ViewType.SNR_High_Decodes => c.IsStrongSignal(config.SignalSNRThreshold),
        ViewType.SNR_Low_Decodes => c.IsWeakSignal(config.SignalSNRThreshold),
        ViewType.Distance_Decodes => c.IsLongDistance(config.DistanceThreshold),
        ViewType.Alerts_Any => c.IsAlertAny(),
        ViewType.Alert_Callers => c.IsCaller(),
        ViewType.Alert_Dxcc => c.IsAlertDxcc(),
        ViewType.Alert_US_State => c.IsAlertUSState(),
        ViewType.Alert_VE_Prov => c.IsAlertVEProv(),
        ViewType.Alert_Continent => c.IsAlertContinent(),
        ViewType.Alert_CQ_Zone => c.IsAlertCQZone(),
        ViewType.Alert_ITU_Zone => c.IsAlertITUZone(),
        ViewType.Alert_Grid => c.IsAlertGrid(),
        ViewType.Alert_Prefix => c.IsAlertPrefix(),
        ViewType.Alert_Marathon => c.IsAlertMarathon(),
        ViewType.Alert_FFMA_Grid => c.IsAlertFFMAGrid(FfmaGrids),
        ViewType.Alert_Directed_CQ => c.IsAlertDirectedCQ(),
        ViewType.Alert_Wanted_Call => c.IsAlertWantedCall(),
        ViewType.Alert_Wanted_Call_1 => c.IsAlertWantedCall1(),
        ViewType.Alert_Wanted_Call_2 => c.IsAlertWantedCall2(),
        ViewType.Alert_Wanted_Call_3 => c.IsAlertWantedCall3(),
        _ => false
    };

    /// <summary>
    /// Gives false when there is no Callsigns config, so cleared commands empty no panel in that
    /// case.
    /// </summary>
    private static bool NotPersisted(int panel) => CallsignsEntry.Config is CallsignsConfig c && !c.Panels.View[panel].IsPersisted;

    private static void ClearPanels(Func<int, bool> panel)
    {
        // The null check in the loop condition makes this a no-op before the first Callsigns open.
        for (int i = 0; views != null && i < views.Count; i++)
        {
            if (!panel(i)) continue;
            lock (views[i].LockObject)
            {
                views[i].Collection.Clear();
            }
        }
    }

    private static void Remove(Guid id)
    {
        // When no panels exist yet, there is nothing to remove.
        foreach (ViewCollection v in views ?? new List<ViewCollection>())
        {
            lock (v.LockObject)
            {
                // The matches are copied with ToList first, because the collection cannot change
                // while it is being enumerated.
                foreach (CallVM c in v.Collection.Where(c => c.Id == id).ToList()) v.Collection.Remove(c);
            }
        }
    }

    /// <summary>
    /// The Callsigns window's layouts (&lt;name&gt;.callsigns.layout in its layout folder): Save writes the
    /// current layout to its file, SaveAs and Open ask for one, and a Load without a layout (the window's
    /// layout for a new band) reads the named file; what is read goes back to the window as a Load.
    /// </summary>
    private static void OnLayout(LayoutOperationMessage m)
    {
        if (CallsignsEntry.Config is not CallsignsConfig c) return;
        // The config's own layout folder comes first, then the one set from the arguments, then an
        // empty path.
        string dir = string.IsNullOrEmpty(c.Layout.Dir) ? LayoutHelper.LayoutDir ?? string.Empty : c.Layout.Dir;
        switch (m.Operation)
        {
            // A Save with no file remembered matches no case and does nothing; SaveAs or Open is
            // needed first.
            case LayoutOperationType.Save when !string.IsNullOrEmpty(c.Layout.File):
                LayoutHelper.WriteLayoutFile(LayoutHelper.GetLayoutConfig(c), new FileInfo(c.Layout.File));
                break;
            case LayoutOperationType.SaveAs:
                var save = new SaveFileDialog { Filter = LayoutFilter, InitialDirectory = dir };
                // A cancelled dialog returns here, so no file is written and no message is sent.
                if (save.ShowDialog() != true) return;
                c.Layout.File = save.FileName;
                LayoutHelper.WriteLayoutFile(LayoutHelper.GetLayoutConfig(c), new FileInfo(save.FileName));
                // Sent only after the layout file has been written. It matches no case when this
                // handler receives it back.
                wm.Messenger.Send(new LayoutOperationMessage(LayoutOperationType.NoOp, null, string.Empty), CallsignsToken);
                break;
            case LayoutOperationType.Open:
                var open = new OpenFileDialog { Filter = LayoutFilter, InitialDirectory = dir };
                if (open.ShowDialog() == true) Load(c, open.FileName);
                break;
            // The Load that Load() sends carries a layout and comes back to this handler on the
            // same token. Taking only Loads without a layout keeps the handler from acting on its
            // own reply.
            case LayoutOperationType.Load when m.Layout == null:
                // For example, Name "20m" reads <dir>/20m.callsigns.layout.
                Load(c, Path.Combine(dir, m.Name + ".callsigns.layout"));
                break;
        }
    }

    private static void Load(CallsignsConfig c, string file)
    {
        // A null layout means the file could not be read; the window then gets nothing and keeps
        // its current layout.
        LayoutConfig layout = LayoutHelper.ReadLayoutFile(new FileInfo(file));
        if (layout == null)
        {
            log.Warn("No layout file : {File}", file);
            return;
        }

        // The file is remembered so a later Save writes back to it.
        c.Layout.File = file;
        // The layout goes back to the window together with the name taken from its file name.
        wm.Messenger.Send(new LayoutOperationMessage(LayoutOperationType.Load, layout, LayoutHelper.NameOfLayoutFile(file)), CallsignsToken);
    }

    private static AboutData AboutData(AppArgs args)
    {
        // GetEntryAssembly can be null when the process is started by unmanaged code, so this
        // class's own assembly stands in.
        Assembly exe = Assembly.GetEntryAssembly() ?? typeof(WindowCommands).Assembly;
        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(exe.Location);
        // managerStatus is called each time About opens, so the status is current when the window
        // is built.
        return new AboutData
        {
            ExeProps = new ExeProperties { FileName = Path.GetFileName(exe.Location), FileVersion = fvi.FileVersion, ProductName = fvi.ProductName },
            Assembly = new AssemblyInfo { Name = exe.GetName().Name, Version = exe.GetName().Version.ToString() },
            Status = managerStatus(),
            JTAppType = args.JTAppType,
            Instance = args.Instance
        };
    }

    /// <summary>
    /// Logging here depends on log, which Start sets.
    /// </summary>
    private static void Try(Action action)
    {
        try
        {
            action();
        }
        catch (Exception ex)
        {
            log.Error(ex, "Window");
        }
    }

    /// <summary>
    /// Name, Target, Instance and Open are fixed per window. Config, File and Args change on each
    /// open and stay set after a close.
    /// </summary>
    private sealed class Entry(string name, CmdTarget target, Func<System.Windows.Window> instance, Action<Entry> open)
    {
        public string Name { get; } = name;
        public CmdTarget Target { get; } = target;
        public Func<System.Windows.Window> Instance { get; } = instance;
        public Action<Entry> Open { get; } = open;
        public object Config { get; set; }
        public FileInfo File { get; set; }
        public AppArgs Args { get; set; }
    }
}
