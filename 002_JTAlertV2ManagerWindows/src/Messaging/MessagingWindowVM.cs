/*
 * Backs the messaging window by wrapping the message, receiver, contact and saved-text collections
 * handed in by its creator and showing the messages through a sorted, date-grouped and optionally
 * contact-filtered view. User commands mostly become messenger messages for another recipient to
 * act on, so send, delete and save operations do not edit the collections here. Incoming messenger
 * traffic and config property changes drive the receiver field, the online check, the contact
 * filter, the grouping and a clock. State set from worker code, such as the Task.Run lookup, is
 * marshalled to the UI thread with Dispatcher.Invoke. The window-closing command stops the clock,
 * flushes logging and unregisters from the messenger.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common;
using GALNONIX.Common.Collections;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Common.Resources;
using GALNONIX.Core;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Manager.Windows.Messaging.Converters;
using JTAlertV2.Shared;
using NLog;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;


namespace JTAlertV2.Manager.Windows.Messaging
{
    [ObservableObject]
    public partial class MessagingWindowVM : DependencyObject, IVersionInfo
    {

        /// <summary>
        /// Used only when the window closes, where its factory is flushed.
        /// </summary>
        private static readonly Logger Nlog = MyNLogger.LogManager(typeof(MessagingWindowVM).FullName!);
        /// <summary>
        /// Clock refresh period. With the milliseconds format the hundredths digits move by about
        /// 15 per tick rather than counting one by one.
        /// </summary>
        private const int ClockIntervalMilliseconds = 150;

        [ObservableProperty] private bool _settingsVisible;
        /// <summary>
        /// Changing MessageText or Receiver re-queries SendMessageCommand, so Send is enabled only
        /// while both are non-empty (CanSendMessage).
        /// </summary>
        [ObservableProperty] [NotifyCanExecuteChangedFor(nameof(SendMessageCommand))] private string _messageText;
        [ObservableProperty] [NotifyCanExecuteChangedFor(nameof(SendMessageCommand))] private string _receiver;
        [ObservableProperty] private bool _isBusySendMessage;
        [ObservableProperty] private bool _isBusyOnlineCheck;
        [ObservableProperty] private string _status;
        [ObservableProperty] private string _clockValue;
        /// <summary>
        /// Three-state online flag: null means unknown or still being checked, and true or false
        /// comes from a MessagingCallsignStatus reply.
        /// </summary>
        [ObservableProperty] private bool? _isOnline = null;
        /// <summary>
        /// Copy of Messages.Count that is always set on the UI thread. DeleteAllMessagesCommand is
        /// enabled only while it is above zero.
        /// </summary>
        [ObservableProperty] [NotifyCanExecuteChangedFor(nameof(DeleteAllMessagesCommand))] private int _messageCount;
        /// <summary>
        /// Setting this runs OnSelectedContactChanged, which swaps the message filter and, for a
        /// non-empty callsign, fills Receiver and starts a lookup. Null shows all messages.
        /// </summary>
        [ObservableProperty] [NotifyCanExecuteChangedFor(nameof(DeleteContactMessagesCommand))] private ContactModel _selectedContact;
        /// <summary>
        /// -1 clears the bound list's selection. It is reset after a send, on Escape and when the
        /// receiver box loses focus.
        /// </summary>
        [ObservableProperty] private int _receiversSelectedIndex = -1;
        [ObservableProperty] private int _savedMessagesSelectedIndex = -1;

        /// <summary>
        /// Lock objects supplied by the creator alongside each shared collection.
        /// </summary>
        private readonly object messagesLock;
        private readonly object receiversLock;
        private readonly object contactsLock;
        private readonly object savedMessagesLock;


        /// <summary>
        /// Read once in the constructor from the entry assembly's file and used by the IVersionInfo
        /// properties.
        /// </summary>
        private readonly FileVersionInfo fvi;

        /// <summary>
        /// A dedicated source rather than the collection's default view, so the sorting, grouping
        /// and Filter handler apply only to this window's Msgs.
        /// </summary>
        private readonly CollectionViewSource _msgsViewSource;

        /// <summary>
        /// Cancels the wait inside LookupCallsign. A new source is made for each lookup and cancels
        /// itself after 10 seconds. A status reply or Escape cancels it sooner.
        /// </summary>
        private CancellationTokenSource? ctsOnlineCheck;
        private DispatcherTimer tmrClock;
        private string clockFormat;

        /// <summary>
        /// Unpacks a MessagingData bundle into the full constructor.
        /// </summary>
        public MessagingWindowVM(
            MessagingConfig config,
            MessagingData data,
            IMessenger messenger) :
            this(config, data.Messages, data.MessagesLockObject, data.Receivers, data.ReceiversLockObject, data.Contacts, data.ContactsLockObject, data.SavedMessages, data.SavedMessagesLockObject, messenger)
        { }
        /// <summary>
        /// Keeps the shared collections by reference and subscribes to their changes.
        /// </summary>
        public MessagingWindowVM(
            MessagingConfig config,
            ObservableCollectionEx<MessageModel> messages,
            object messagesLockObject,
            ObservableCollection<string> receivers,
            object receiversLockObject,
            ObservableCollection<ContactModel> contacts,
            object contactsLockObject,
            ObservableCollection<string> savedMessages,
            object savedMessagesLockObject,
            IMessenger messenger)
        {
            Config = config;
            Messenger = messenger;
            Messages = messages;
            Receivers = receivers;
            Contacts = contacts;
            SavedMessages = savedMessages;

            messagesLock = messagesLockObject;
            contactsLock = contactsLockObject;
            receiversLock = receiversLockObject;
            savedMessagesLock = savedMessagesLockObject;

            // Config changes toggle contact grouping, UTC date grouping and the clock. Collection
            // changes keep MessageCount in step.
            Config.PropertyChanged += OnConfigPropertyChanged;
            Messages.CollectionChanged += OnMessagesCollectionChanged;

            // Both DXCallRecord and MessagingSetReceiverMessage go to OnDXCallChange overloads.
            // Only the DXCallRecord path is gated by IsFollowDXCall.
            Messenger.Register<MessagingCallsignStatus>(this, (r, m) => OnCallsignStatus(m));
            Messenger.Register<DXCallRecord>(this, (r, m) => OnDXCallChange(m));
            Messenger.Register<MessagingSetReceiverMessage>(this, (r, m) => OnDXCallChange(m));

            Messenger.Register<WidowOperationMessage, MessageToken>(this, MessageToken.WindowMinimize, (r, m) => OnWindowMinimize(m));
            Messenger.Register<WidowOperationMessage, MessageToken>(this, MessageToken.WindowRestore, (r, m) => OnWindowRestore(m));


            _msgsViewSource = new CollectionViewSource();
            _msgsViewSource.Source = messages;
            Msgs = _msgsViewSource.View;
            // Oldest messages first.
            Msgs.SortDescriptions.Add(new SortDescription(nameof(MessageModel.DateTime), ListSortDirection.Ascending));

            // The count must be set before ChangeToMostRecentContact, which returns when
            // MessageCount is below 1. Msgs must exist before OnDateTimeKindChanged touches its
            // group descriptions.
            UpdateMessageCount();
            SortCollections();


            // With grouping by contact on, the window opens on the contact of the newest message.
            ChangeToMostRecentContact();

            OnDateTimeKindChanged();

            fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()!.Location);

            // Starts the timer at once if IsClockEnabled is set.
            InitClock();

        }

        private void InitClock()
        {

            // The format is chosen once, at construction. For example, "HH:mm:ss:ff" gives
            // 14:05:09:37 and "HH:mm:ss" gives 14:05:09.
            clockFormat = Config.IsShowMilliseconds ? "HH:mm:ss:ff" : "HH:mm:ss";

            // A DispatcherTimer ticks on the dispatcher thread, so TmrClock_Tick can set
            // ClockValue directly.
            tmrClock = new DispatcherTimer();
            tmrClock.Tick += TmrClock_Tick;
            tmrClock.Interval = TimeSpan.FromMilliseconds(ClockIntervalMilliseconds);

            OnClockEnabled();
        }

        private void OnMessagesCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateMessageCount();
        }

        private void UpdateMessageCount()
        {
            // Invoke blocks the caller until the count is written on this object's dispatcher
            // thread.
            Dispatcher.Invoke(() =>
            {
                MessageCount = Messages.Count;
            });
        }

        /// <summary>
        /// Picks the other party of the newest message. A message sent by me to callsign A selects
        /// A, and one received from B selects B. It does nothing when grouping is off, there are no
        /// messages, or no contact has that callsign.
        /// </summary>
        private void ChangeToMostRecentContact()
        {

            if (!Config.IsGroupByContact)
                return;

            if (MessageCount < 1)
                return;

            // The MessageCount check above means First runs on a non-empty list.
            var msg = Messages
                .OrderByDescending(x => x.DateTime)
                .First();

            var contactCallsign = msg.IsSentByMe ? msg.Receiver : msg.Sender;

            var newContact = Contacts
                .FirstOrDefault(c => c.Callsign == contactCallsign);

            if (newContact == null)
                return;

            // Skips the assignment when the same contact is already selected, so the filter and
            // lookup are not restarted.
            if (SelectedContact?.Callsign != contactCallsign)
            {
                // The selection is queued at Background priority instead of being set inline, so
                // it runs after higher-priority dispatcher work already queued.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    SelectedContact = newContact;
                }));
            }

        }

        private void OnConfigPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {

            // Turning grouping off clears the selection, which removes the filter and shows every
            // message. Turning it on jumps to the newest contact.
            if (e.PropertyName == nameof(Config.IsGroupByContact))
            {
                if (!Config.IsGroupByContact)
                {
                    SelectedContact = null;
                }
                else
                {
                    ChangeToMostRecentContact();
                }
            }

            if (e.PropertyName == nameof(Config.IsTimeInUTC))
            {
                OnDateTimeKindChanged();
            }

            if (e.PropertyName == nameof(Config.IsClockEnabled))
            {
                OnClockEnabled();
            }


        }

        /// <summary>
        /// Records the reply and cancels the pending wait, so LookupCallsign's finally block runs
        /// at once instead of at the 10-second timeout.
        /// </summary>
        private void OnCallsignStatus(MessagingCallsignStatus m)
        {
            Dispatcher.Invoke(() =>
            {
                IsBusyOnlineCheck = false;
                IsOnline = m.Status;

                ctsOnlineCheck?.Cancel();
            });
        }

        private void OnWindowMinimize(WidowOperationMessage m)
        {

        }

        private void OnWindowRestore(WidowOperationMessage m)
        {

        }

        /// <summary>
        /// A set-receiver request is ignored while text is typed, so a half-written message is not
        /// retargeted.
        /// </summary>
        private void OnDXCallChange(MessagingSetReceiverMessage m)
        {
            Dispatcher.Invoke(() =>
            {
                if (string.IsNullOrEmpty(MessageText))
                {
                    LookupCallsign(m.Value);
                }
            });
        }

        /// <summary>
        /// Same rule as above, plus the IsFollowDXCall gate, which is checked on the calling thread
        /// before dispatching.
        /// </summary>
        private void OnDXCallChange(DXCallRecord rec)
        {

            if (!Config.IsFollowDXCall)
                return;

            Dispatcher.Invoke(() =>
            {
                if (string.IsNullOrEmpty(MessageText))
                {
                    LookupCallsign(rec.Call);
                }
            });
        }

        public Action CloseAction { get; set; }

        /// <summary>
        /// Blank input is ignored. Otherwise a worker trims the call, shows it as the receiver with
        /// unknown status and busy set, sends MessagingCallsignCheck, then waits. The 11-second
        /// delay is bound to a token that cancels itself at 10 seconds, so the wait always ends by
        /// cancellation: by a reply, by Escape, or after about 10 seconds with no reply.
        /// </summary>
        private void LookupCallsign(string call)
        {

            if (String.IsNullOrWhiteSpace(call))
                return;

            Task.Run(async () =>
            {

                // Setting Receiver here also runs OnReceiverChanged, which resets IsOnline.
                call = call.Trim();

                Dispatcher.Invoke(() =>
                {
                    Receiver = call;
                    IsOnline = null;
                    IsBusyOnlineCheck = true;
                });
               
                try
                {
                    // Each lookup replaces the reference. An earlier source's own timer still ends
                    // that earlier wait.
                    ctsOnlineCheck = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                    // Sent only now, so a quick reply finds the busy state set and the source to cancel.
                    Messenger.Send(new MessagingCallsignCheck(call));

                    // Task.Delay throws TaskCanceledException when its token is cancelled. The
                    // empty catch treats this as the normal end of the wait.
                    await Task.Delay(
                        TimeSpan.FromSeconds(11),
                        ctsOnlineCheck.Token);

                }
                catch (TaskCanceledException)
                {

                }
                finally
                {
                    // Clears the busy flag after a reply, a timeout or a cancel alike.
                    Dispatcher.Invoke(() =>
                    {
                        IsBusyOnlineCheck = false;
                    });
                }

            });
        }

        /// <summary>
        /// Receiver is set here without trimming, then set again, trimmed, by the lookup task.
        /// </summary>
        private void OnReceiverSelectionChanged(string? call)
        {
            Receiver = call;
            LookupCallsign(call);

        }

        /// <summary>
        /// Looks up whatever was typed and clears the list selection.
        /// </summary>
        private void OnReceiverLostFocus(string? call)
        {
            LookupCallsign(call);
            Dispatcher.Invoke(() => { ReceiversSelectedIndex = -1; });
        }

        /// <summary>
        /// Receiver and sender are upper-cased, and the name is sent only if IsSendMyName is set.
        /// CanSendMessage guarantees Receiver is non-empty before ToUpper runs. Clearing
        /// MessageText afterwards disables Send again, while Receiver is kept for the next message.
        /// </summary>
        private void OnSendMessage()
        {
            var msg = new MessageModel
            {
                Text = MessageText,
                Receiver = Receiver.ToUpper(),
                Sender = Config.Sender.ToUpper(),
                SenderName = Config.IsSendMyName ? Config.SenderName : string.Empty,
                IsSentByMe = true,
                Id = Guid.NewGuid()
            };

            Messenger.Send(new MessagingMessageToSend(msg));

            Dispatcher.Invoke(() =>
            {
                MessageText = string.Empty;
                ReceiversSelectedIndex = -1;
                SavedMessagesSelectedIndex = -1;
            });
          
        }

        private void OnDeleteReusableMessage(string? msg)
        {
            Messenger.Send(new MessagingDeleteReusableMessage(msg));
        }

        private void OnDeleteMessage(object? obj)
        {
            if (obj is not MessageModel m)
                return;

            Messenger.Send(new MessagingDeleteMessage(m));
        }

        private void OnDeleteAllMessages()
        {
            Messenger.Send(new MessagingDeleteAllMessages(true));
        }

        /// <summary>
        /// The second argument marks the case where the selected contact is my own callsign, which
        /// ContactFilter also treats specially.
        /// </summary>
        private void OnDeleteContactMessages()
        {
            Messenger.Send(new MessagingDeleteContactMessages(
                SelectedContact?.Callsign,
                SelectedContact?.Callsign == Config.Sender));
        }

        private void OnSaveMessageText(object? obj)
        {
            if (obj is not MessageModel m)
                return;

            Messenger.Send(new MessagingSaveReusableMessage(m.Text));
        }

        private void OnCopyMessageText(object? obj)
        {
            if (obj is not MessageModel m)
                return;

            GALNONIX.Common.Mixed.Helpers.Clipboard.SetDataObject(m.Text, false, 10, 50);
        }

        /// <summary>
        /// Targets the other party of the clicked message. Its callsign is added to Receivers if
        /// missing, written straight into the shared collection, then set as the receiver and
        /// looked up.
        /// </summary>
        private void OnMessageSelected(object? obj)
        {

            if (obj is not MessageModel model)
                return;

            var call = model.IsSentByMe ? model.Receiver : model.Sender;

            if (!Receivers.Contains(call))
                Receivers.Add(call);

            Receiver = call;

            LookupCallsign(call);
        }

        /// <summary>
        /// Groups by calendar date of either the UTC DateTime or DateTimeLocal, through
        /// DateTimeToDateConverter. Clearing first keeps repeated calls from stacking groups.
        /// </summary>
        private void OnDateTimeKindChanged()
        {
            Msgs.GroupDescriptions.Clear();

            if (Config.IsTimeInUTC)
            {
                Msgs.GroupDescriptions.Add(new PropertyGroupDescription(
                    nameof(MessageModel.DateTime),
                    new DateTimeToDateConverter()));
            }
            else
            {
                Msgs.GroupDescriptions.Add(new PropertyGroupDescription(
                    nameof(MessageModel.DateTimeLocal),
                    new DateTimeToDateConverter()));
            }

        }

        /// <summary>
        /// An empty property path sorts the strings themselves. Contacts sort by Callsign. These
        /// are the collections' default views, shared by anything bound directly to them.
        /// </summary>
        private void SortCollections()
        {
            var receiversView = CollectionViewSource.GetDefaultView(Receivers);
            receiversView.SortDescriptions.Clear();
            receiversView.SortDescriptions.Add(new SortDescription(string.Empty, ListSortDirection.Ascending));


            var msgsView = CollectionViewSource.GetDefaultView(SavedMessages);
            msgsView.SortDescriptions.Clear();
            msgsView.SortDescriptions.Add(new SortDescription(string.Empty, ListSortDirection.Ascending));

            var contactsView = CollectionViewSource.GetDefaultView(Contacts);
            contactsView.SortDescriptions.Clear();
            contactsView.SortDescriptions.Add(new SortDescription(nameof(ContactModel.Callsign), ListSortDirection.Ascending));
        }

        private void OnSavedMessagesSelectionChanged(string? msg)
        {
            MessageText = msg;
        }

        public ObservableCollectionEx<MessageModel> Messages { get; }
        public ObservableCollection<string> Receivers { get; }
        public ObservableCollection<string> SavedMessages { get; }

        public MessagingConfig Config { get; }


        private IMessenger Messenger { get; }

        public string ProductName
        {
            get { return fvi.ProductName!; }
        }
        public string ProductVersion
        {
            get { return $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}"; }
        }
        public string BuildType
        {
            get { return Common.ArchitectureType(); }
        }
        public string Build
        {
            get { return $"{fvi.FilePrivatePart:0000}"; }
        }
        public string Runtime
        {
            get { return System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription; }
        }

        [RelayCommand]
        private void WindowClose(object? o)
        {
            OnWindowClose(o);
        }

        [RelayCommand]
        private void WindowClosing(object? o)
        {
            OnWindowClosing(o);
        }

        [RelayCommand]
        private void ShowSettings()
        {
            OnShowSettings();
        }

        [RelayCommand]
        private void LayoutSave()
        {
            OnLayoutSave();
        }

        [RelayCommand]
        private void OpenHelp(object? o)
        {
            OnOpenHelp(o);
        }

        [RelayCommand]
        private void MouseZoom(MouseWheelEventArgs? e)
        {
            OnMouseZoom(e);
        }

        [RelayCommand]
        private void KeyboardZoomIn()
        {
            OnKeyboardZoomIn();
        }

        [RelayCommand]
        private void KeyboardZoomOut()
        {
            OnKeyboardZoomOut();
        }

        [RelayCommand]
        private void KeyboardZoomReset()
        {
            OnKeyboardZoomReset();
        }

        [RelayCommand]
        private void KeyboardF2()
        {
            OnKeyboardF2();
        }

        [RelayCommand]
        private void KeyboardEscape()
        {
            OnKeyboardEsc();
        }

        [RelayCommand(CanExecute = nameof(CanSendMessage))]
        private void SendMessage()
        {
            OnSendMessage();
        }

        private bool CanSendMessage()
        {
            // Both fields must be non-empty; whitespace alone still counts as text.
            return !string.IsNullOrEmpty(MessageText) && !string.IsNullOrEmpty(Receiver);
        }

        [RelayCommand]
        private void ReceiverSelectionChanged(string? s)
        {
            OnReceiverSelectionChanged(s);
        }

        [RelayCommand]
        private void SavedMessagesSelectionChanged(string? s)
        {
            OnSavedMessagesSelectionChanged(s);
        }

        [RelayCommand]
        private void DeleteReusableMessage(string? s)
        {
            OnDeleteReusableMessage(s);
        }

        [RelayCommand]
        private void MessageSelected(object? o)
        {
            OnMessageSelected(o);
        }

        [RelayCommand]
        private void DeleteMessage(object? o)
        {
            OnDeleteMessage(o);
        }

        [RelayCommand(CanExecute = nameof(CanDeleteAllMessages))]
        private void DeleteAllMessages()
        {
            OnDeleteAllMessages();
        }
        private bool CanDeleteAllMessages()
        {
            // Enabled by MessageCount, not by what the contact filter shows.
            return MessageCount > 0;
        }

        [RelayCommand(CanExecute = nameof(CanDeleteContactMessages))]
        private void DeleteContactMessages()
        {
            OnDeleteContactMessages();
        }
        private bool CanDeleteContactMessages()
        {
            return SelectedContact != null;
        }


        [RelayCommand]
        private void SaveMessageText(object? o)
        {
            OnSaveMessageText(o);
        }

        [RelayCommand]
        private void CopyMessageText(object? o)
        {
            OnCopyMessageText(o);
        }

        [RelayCommand]
        private void ReceiverLostFocus(string? s)
        {
            OnReceiverLostFocus(s);
        }

        [RelayCommand]
        private void DefaultColors(object? o)
        {
            OnDefaultColors(o);
        }

        public ICollectionView Msgs { get; }

        public ObservableCollection<ContactModel> Contacts { get; }


        private void RefreshMsgsView()
        {
            Msgs.Refresh();
        }

        /// <summary>
        /// When the selected contact is my own callsign, only messages from me to me pass.
        /// Otherwise a message passes if the contact is its sender or receiver. For example, with
        /// contact B selected, A-&gt;B and B-&gt;A show and A-&gt;C is hidden. Returning early
        /// leaves Accepted at its default.
        /// </summary>
        private void ContactFilter(object sender, FilterEventArgs e)
        {

            var m = (MessageModel)e.Item;

            if (m == null || SelectedContact == null)
                return;

            if (SelectedContact.Callsign == Config.Sender)
            {
                if (m.Sender == Config.Sender && m.Receiver == Config.Sender)
                {
                    e.Accepted = true;
                    return;
                }

                e.Accepted = false;
                return;

            }

            if (m.Sender != SelectedContact?.Callsign && m.Receiver != SelectedContact?.Callsign)
            {
                e.Accepted = false;
                return;
            }

            e.Accepted = true;





        }

        /// <summary>
        /// WPF's CollectionViewSource re-filters its view when a Filter handler is added or
        /// removed, which is how a contact change takes effect. Both changes run on the UI thread.
        /// </summary>
        private void AddHandler(FilterEventHandler filterEventHandler)
        {
            Dispatcher.Invoke(() =>
            {
                _msgsViewSource!.Filter += filterEventHandler;
            });
        }

        private void RemoveHandler(FilterEventHandler filterEventHandler)
        {
            Dispatcher.Invoke(() =>
            {
                _msgsViewSource!.Filter -= filterEventHandler;
            });
        }

        private void OnWindowClose(object? obj)
        {
            CloseAction();
        }

        /// <summary>
        /// Stops and detaches the clock, disposes the current check source and announces the close
        /// under the WindowClose token. It then flushes logs and finally unregisters, so the window
        /// stops receiving status and DX messages.
        /// </summary>
        private void OnWindowClosing(object? obj)
        {

            tmrClock.Tick -= TmrClock_Tick;
            tmrClock.Stop();

            ctsOnlineCheck?.Dispose();

            Messenger.Send(new WidowOperationMessage("Messaging {89BEB15F-80E4-4897-9DFD-D85310C98C7B}"), MessageToken.WindowClose);

            Nlog.Factory.Flush();

            Messenger.UnregisterAll(this);

        }

        private void TmrClock_Tick(object? sender, EventArgs e)
        {
            // Always shows UTC, whatever IsTimeInUTC says.
            ClockValue = DateTime.UtcNow.ToString(clockFormat);
        }

        private void OnShowSettings()
        {

            // F2 toggles the panel too. Only hiding it asks for the config to be written.
            SettingsVisible = !SettingsVisible;

            if (!SettingsVisible)
            {
                Messenger.Send(new WidowOperationMessage("Messaging {89BEB15F-80E4-4897-9DFD-D85310C98C7B}"), MessageToken.ConfigWrite);
            }
        }

        /// <summary>
        /// Requests a config write under the ConfigWrite token, the same request sent when settings
        /// are hidden.
        /// </summary>
        private void OnLayoutSave()
        {
            Messenger.Send(new WidowOperationMessage("Messaging {89BEB15F-80E4-4897-9DFD-D85310C98C7B}"), MessageToken.ConfigWrite);
        }

        /// <summary>
        /// Called at start-up and whenever IsClockEnabled changes.
        /// </summary>
        private void OnClockEnabled()
        {
            if (Config.IsClockEnabled)
            {
                tmrClock.Start();
            }
            else
            {
                tmrClock.Stop();
            }
        }

        private void OnOpenHelp(object? obj)
        {
            GALNONIX.Common.Mixed.HelpLib.ShowHelpTopic(".\\Help\\JTAlertV2Help.chm", "T_Messaging_Window.html");
        }

        private void OnKeyboardF2()
        {
            OnShowSettings();
        }

        private void OnKeyboardEsc()
        {
            OnClearMessage();
        }

        private void OnKeyboardZoomIn()
        {
            ZoomIn();
        }

        private void OnKeyboardZoomOut()
        {
            ZoomOut();
        }

        private void OnKeyboardZoomReset()
        {
            ZoomReset();
        }

        /// <summary>
        /// Escape resets the whole compose area and cancels any pending check, so the lookup's
        /// finally block runs straight away.
        /// </summary>
        private void OnClearMessage()
        {
            Dispatcher.Invoke(() =>
            {
                MessageText = string.Empty;
                Receiver = string.Empty;
                IsOnline = null;
                IsBusyOnlineCheck = false;
                ctsOnlineCheck?.Cancel();
                ReceiversSelectedIndex = -1;
                SavedMessagesSelectedIndex = -1;
            });
        }

        /// <summary>
        /// A positive wheel delta zooms in, a negative one zooms out, and zero does nothing.
        /// </summary>
        private void OnMouseZoom(MouseWheelEventArgs? e)
        {

            if (e!.Delta > 0)
            {
                ZoomIn();
                return;
            }

            if (e!.Delta < 0)
            {
                ZoomOut();
                return;
            }
        }

        private void ZoomIn()
        {

            // The limit is checked before stepping, so a scale just under it, e.g. 2.98, still
            // steps once to 3.03.
            if (Config.Window.ZoomScale >= 3.0d)
                return;

            Config.Window.ZoomScale += 0.05d;
        }

        private void ZoomOut()
        {

            // As with zooming in, 0.52 still steps once to 0.47.
            if (Config.Window.ZoomScale <= 0.5d)
                return;

            Config.Window.ZoomScale -= 0.05d;
        }

        private void ZoomReset()
        {
            Config.Window.ZoomScale = 1.0001d;
        }

        /// <summary>
        /// Restores the six sent and received message colours from the dark or light defaults,
        /// matching the current theme.
        /// </summary>
        private void OnDefaultColors(object? obj)
        {
            if (ThemeHelper.IsUsingDark)
            {
                Config.Color.SentMsgBackground = ColorDefaultsDark.SentMsgBackground;
                Config.Color.SentMsgForeground = ColorDefaultsDark.SentMsgForeground;
                Config.Color.SentMsgBorder = ColorDefaultsDark.SentMsgBorder;


                Config.Color.RcvdMsgBackground = ColorDefaultsDark.RcvdMsgBackground;
                Config.Color.RcvdMsgForeground = ColorDefaultsDark.RcvdMsgForeground;
                Config.Color.RcvdMsgBorder = ColorDefaultsDark.RcvdMsgBorder;
            }
            else
            {
                Config.Color.SentMsgBackground = ColorDefaultsLight.SentMsgBackground;
                Config.Color.SentMsgForeground = ColorDefaultsLight.SentMsgForeground;
                Config.Color.SentMsgBorder = ColorDefaultsLight.SentMsgBorder;


                Config.Color.RcvdMsgBackground = ColorDefaultsLight.RcvdMsgBackground;
                Config.Color.RcvdMsgForeground = ColorDefaultsLight.RcvdMsgForeground;
                Config.Color.RcvdMsgBorder = ColorDefaultsLight.RcvdMsgBorder;
            }


        }

        /// <summary>
        /// Every receiver change, typed or set in code, resets the online status to unknown until a
        /// new reply arrives.
        /// </summary>
        partial void OnReceiverChanged(string? value)
        {
            Dispatcher.Invoke(() =>
            {
                IsOnline = null;
            });
        }

        partial void OnSelectedContactChanged(ContactModel? value)
        {
            
            // Removing first keeps the handler from being attached twice. Removing a delegate that
            // is not attached does nothing.
            RemoveHandler(ContactFilter);

            // A null contact or an empty callsign leaves no filter, so every message shows.
            if (!String.IsNullOrEmpty(value?.Callsign))
            {
                AddHandler(ContactFilter);
                Receiver = value.Callsign;
                LookupCallsign(value.Callsign);
            }

            // Re-applies date grouping after the filter swap.
            OnDateTimeKindChanged();

        }
    }
}
