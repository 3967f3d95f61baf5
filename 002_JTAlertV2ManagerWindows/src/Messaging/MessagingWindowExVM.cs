/*
 * Backs a WPF messaging window: it holds the conversation list, the receiver list and the reusable
 * message texts, which it shares with other code through MessagingData and persists through a
 * SQLite repository. User actions arrive as relay commands, and outside events arrive through the
 * default weak-reference messenger, which carries callsign status replies and new DX or receiver
 * targets. A receiver change starts an asynchronous online check. That check sends a request
 * message and waits up to ten seconds for a status reply, sharing one cancellation source with the
 * reply handler. Collections are written under lock objects that are also given to WPF for
 * cross-thread access, and bindable state lives in dependency properties tied to the dispatcher
 * thread. OnWindowClosing stops the clock and drops the messenger registrations when the window
 * goes away.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Helpers;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Common.Resources;
using GALNONIX.Core;
using JTAlertV2.Manager.Windows.Messaging.Converters;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Services.Repository;
using JTAlertV2.Shared;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace JTAlertV2.Manager.Windows.Messaging
{
    /// <summary>
    /// Derives from DependencyObject so its bindable state can be dependency properties; as a
    /// result those properties, and Dispatcher, belong to the thread that creates the instance.
    /// </summary>
    public class MessagingWindowExVM : DependencyObject, IVersionInfo
    {
        /// <summary>
        /// The status bar clock refreshes every 150 ms, often enough for the hundredths of a second
        /// shown when milliseconds display is on.
        /// </summary>
        const int ClockIntervalMilliseconds = 150;

        /// <summary>
        /// These hold the same lock objects that MessagingData hands to WPF; any change to
        /// Messages, Receivers or SavedMessages must be made while holding the matching one, so
        /// bindings never read a collection mid-change.
        /// </summary>
        readonly object messagesLock;
        readonly object receiversLock;
        readonly object savedMessagesLock;

        readonly FileVersionInfo fvi;

        /// <summary>
        /// Shared by the lookup task, the status reply handler, the Esc clear and the closing
        /// cleanup; each lookup replaces it, and cancelling it ends the current wait early.
        /// </summary>
        CancellationTokenSource ctsOnlineCheck;
        DispatcherTimer tmrClock;
        /// <summary>
        /// Fixed at construction from Config.IsShowMilliseconds, so a later change to that setting
        /// only shows up in a new instance.
        /// </summary>
        string clockFormat;

        MessagingSqliteRepository Repository { get; }

        //----------------
        // CTOR
        //----------------
        public MessagingWindowExVM(MessagingConfig config, MessagingData data, MessagingSqliteRepository repository, JTAppType jtAppType)
        {
            Config = config;
            Data = data;
            Repository = repository;

            Messenger = WeakReferenceMessenger.Default;
            // Registering each collection with its lock lets WPF take that lock when it reads the
            // collection, so items may be added from non-UI threads as long as writers lock the
            // same object.
            BindingOperations.EnableCollectionSynchronization(data.Messages, data.MessagesLockObject);
            BindingOperations.EnableCollectionSynchronization(data.Receivers, data.ReceiversLockObject);
            BindingOperations.EnableCollectionSynchronization(data.SavedMessages, data.SavedMessagesLockObject);

            Messages = data.Messages;
            Receivers = data.Receivers;
            SavedMessages = data.SavedMessages;
            messagesLock = data.MessagesLockObject;
            receiversLock = data.ReceiversLockObject;
            savedMessagesLock = data.SavedMessagesLockObject;

            Config.Window.Icon = Helpers.IconHelper.WindowIcon(jtAppType);

            // Version data for the IVersionInfo properties comes from the entry executable rather
            // than from this library.
            fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()?.Location);

            // Setup the commands
            WindowCloseCommand = new RelayCommand(OnWindowClose);
            ShowSettingsCommand = new RelayCommand(OnShowSettings);
            LayoutSaveCommand = new RelayCommand(OnLayoutSave);
            ClockEnabledCommand = new RelayCommand<bool>(OnClockEnabled);

            OpenHelpCommand = new RelayCommand<object>(OnOpenHelp);

            MouseZoomCommand = new RelayCommand<MouseWheelEventArgs>(OnMouseZoom);
            KeyboardZoomInCommand = new RelayCommand(OnKeyboardZoomIn);
            KeyboardZoomOutCommand = new RelayCommand(OnKeyboardZoomOut);
            KeyboardZoomResetCommand = new RelayCommand(OnKeyboardZoomReset);
            KeyboardF2Command = new RelayCommand(OnKeyboardF2);
            KeyboardEscapeCommand = new RelayCommand(OnKeyboardEsc);

            SendMessageCommand = new RelayCommand(OnSendMessage);
            ReceiverSelectionChangedCommand = new RelayCommand<string>(OnReceiverSelectionChanged);
            SavedMessagesSelectionChangedCommand = new RelayCommand<string>(OnSavedMessagesSelectionChanged);
            DeleteReusableMessageCommand = new RelayCommand<string>(OnDeleteReusableMessage);
            DateTimeKindChangedCommand = new RelayCommand<bool>(OnDateTimeKindChanged);
            MessageSelectedCommand = new RelayCommand<object>(OnMessageSelected);
            DeleteMessageCommand = new RelayCommand<object>(OnDeleteMessage);
            DeleteAllMessagesCommand = new RelayCommand(OnDeleteAllMessages);
            SaveMessageTextCommand = new RelayCommand<object>(OnSaveMessageText);
            CopyMessageTextCommand = new RelayCommand<object>(OnCopyMessageText);
            ReceiverLostFocusCommand = new RelayCommand<string>(OnReceiverLostFocus);

            DefaultColorsCommand = new RelayCommand<object>(OnDefaultColors);

            // Messages
            Messenger.Register<MessagingCallsignStatus>(this, (r, m) => { OnCallsignStatus(m); });
            // Handlers stay registered against this instance until UnregisterAll in
            // OnWindowClosing, and may run on any thread, which is why each one marshals its work
            // to the dispatcher. An explicit set-receiver request takes the same path as a DX call
            // change but ignores the follow-DX setting.
            Messenger.Register<DXCallRecord>(this, (r, m) => { OnDXCallChange(m); });
            Messenger.Register<MessagingSetReceiverMessage>(this, (r, m) => { OnDXCallChange(m); });

            // Final startup config
            OnDateTimeKindChanged(Config.IsTimeInUTC);
            SortCollections();
            fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()?.Location);
            clockFormat = Config.IsShowMilliseconds ? "HH:mm:ss:ff" : "HH:mm:ss";
            // The timer is created before OnClockEnabled runs, since that method starts or stops
            // it.
            tmrClock = new DispatcherTimer();
            tmrClock.Tick += TmrClock_Tick;
            tmrClock.Interval = TimeSpan.FromMilliseconds(ClockIntervalMilliseconds);
            OnClockEnabled(Config.IsClockEnabled);
        }

        // Actions
        public Action CloseAction { get; set; }

        //----------------
        // METHODS
        //----------------
        private void OnCallsignStatus(MessagingCallsignStatus m)
        {
            // A status reply ends the current check: it stores the result, clears the busy flag
            // and cancels the pending wait, so the lookup task finishes at once instead of running
            // until its timeout.
            Dispatcher.Invoke(() =>
            {
                IsBusyOnlineCheck = false;
                IsOnline = m.Status;
                ctsOnlineCheck?.Cancel();
            });
        }

        /// <summary>
        /// Only retargets the receiver while the message box is empty, so a half-typed message is
        /// never redirected to another station.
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

        private void OnDXCallChange(DXCallRecord rec)
        {
            // DX call changes are ignored unless the window is set to follow the DX call.
            if (!Config.IsFollowDXCall)
            {
                return;
            }

            Dispatcher.Invoke(() =>
            {
                if (string.IsNullOrEmpty(MessageText))
                {
                    LookupCallsign(rec.Call);
                }
            });
        }

        /// <summary>
        /// Null, empty or whitespace-only calls are ignored, leaving the current receiver and
        /// status untouched. Otherwise surrounding spaces are trimmed before the call becomes the
        /// receiver, the status is reset to null and the busy flag is raised.
        /// </summary>
        private void LookupCallsign(string call)
        {
            if (string.IsNullOrWhiteSpace(call))
            {
                return;
            }

            // This runs off the UI thread. The UI is marked busy through Dispatcher.Invoke, because
            // dependency properties can only be set on the dispatcher's thread, and the check request
            // is sent only after that and the new source, so a quick reply is not overwritten.
            _ = Task.Run(async () =>
            {
                call = call.Trim();
                Dispatcher.Invoke(() =>
                {
                    Receiver = call;
                    IsOnline = null;
                    IsBusyOnlineCheck = true;
                });

                // The token fires after 10 seconds while the delay runs for 11, so without a reply
                // the wait always ends by cancellation at the 10-second mark; a reply that arrives
                // earlier cancels it sooner.
                ctsOnlineCheck = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                Messenger.Send(new MessagingCallsignCheck(call));
                try
                {
                    await Task.Delay(TimeSpan.FromSeconds(11), ctsOnlineCheck.Token);
                }
                catch (TaskCanceledException)
                {
                    // Cancelled either by a status reply or by the timeout.
                    _ = Dispatcher.Invoke(() => { return IsBusyOnlineCheck; });
                }
                finally
                {
                    // Runs whether the wait was cancelled or completed, so the busy indicator is
                    // cleared on every path out of the check.
                    Dispatcher.Invoke(() =>
                    {
                        IsBusyOnlineCheck = false;
                    });
                }
            });
        }

        private void OnReceiverSelectionChanged(string call)
        {
            LookupCallsign(call);
        }

        private void OnReceiverLostFocus(string call)
        {
            LookupCallsign(call);
            // After the lookup starts, the list selection is reset with -1, so the typed or chosen
            // call stays in Receiver while the list shows nothing selected.
            Dispatcher.Invoke(() =>
            {
                ReceiversSelectedIndex = -1;
            });
        }

        private void OnSendMessage()
        {
            // The receiver is stored upper-cased and a fresh Guid becomes the message id, which
            // OnDeleteMessage later uses to remove the stored row.
            MessageModel msg = new()
            {
                Text = MessageText,
                Receiver = Receiver.ToUpper(),
                IsSentByMe = true,
                Sender = Config.Sender,
                Id = Guid.NewGuid()
            };

            // Adding to the list and saving to the repository happen under one lock, so the
            // displayed list and the stored messages change together.
            lock (messagesLock)
            {
                Messages.Add(msg);
                Repository.SaveMessage(msg);
            }

            lock (receiversLock)
            {
                Receivers.AddItem(msg.Receiver, true);
            }

            // Other components pick up the message to transmit; this method neither waits for nor
            // checks any result.
            _ = Messenger.Send(new MessagingMessageToSend(msg));

            // Resets the text box and both selections for the next message; Dispatcher.Invoke runs
            // the block straight away when already on the UI thread.
            Dispatcher.Invoke(() =>
            {
                MessageText = string.Empty;
                ReceiversSelectedIndex = -1;
                SavedMessagesSelectedIndex = -1;
            });
        }

        private void OnDeleteReusableMessage(string msg)
        {
            // Removes the text from both the list and the repository under the saved-messages
            // lock; a text not in the list leaves the list unchanged.
            lock (savedMessagesLock)
            {
                SavedMessages.Remove(msg);
                Repository.DeleteReusableMessage(msg);
            }
        }

        private void OnDeleteMessage(object obj)
        {
            // The command parameter comes from the view untyped; anything other than a
            // MessageModel is ignored, here and in the other message commands.
            if (obj is not MessageModel msg)
            {
                return;
            }

            lock (messagesLock)
            {
                // The stored row is deleted by Id, while the list removal matches the model
                // instance itself.
                _ = Messages.Remove(msg);
                Repository.DeleteMessage(msg.Id);
            }
        }

        private void OnDeleteAllMessages()
        {
            lock (messagesLock)
            {
                // Clears every message both on screen and in the repository; nothing is kept.
                Messages.Clear();
                Repository.DeleteAllMessages();
            }
        }

        private void OnSaveMessageText(object obj)
        {
            if (obj is not MessageModel msg)
            {
                return;
            }

            lock (savedMessagesLock)
            {
                // Adds the message text to the reusable list through the same AddItem call used
                // for receivers in OnSendMessage, then stores it.
                SavedMessages.AddItem(msg.Text, true);
                Repository.SaveReusableMessage(msg.Text);
            }
        }

        private void OnCopyMessageText(object obj)
        {
            if (obj is not MessageModel msg)
            {
                return;
            }

            GALNONIX.Common.Mixed.Helpers.Clipboard.SetDataObject(msg.Text, false, 10, 50);
        }

        private void OnMessageSelected(object obj)
        {
            if (obj is not MessageModel msg)
            {
                return;
            }

            // The reply target is the other party in the conversation, taken from either Receiver
            // or Sender.
            string receiver = msg.IsSentByMe ? msg.Receiver : msg.Sender;

            // If the receiver isn't already there, add it
            if (!Receivers.Contains(receiver))
            {
                // A call missing from the receiver list is added so it can be picked again later.
                lock (receiversLock)
                {
                    Receivers.Add(receiver);
                }
            }

            // for a sent msg, receiver is in msg.Receiver
            // for a received msg, the receiver is in msg.Sender
            Receiver = receiver;
            // Setting Receiver first shows the call at once; LookupCallsign then trims it and
            // starts the online check.
            LookupCallsign(receiver);
        }

        private void OnDateTimeKindChanged(bool isUtc)
        {
            // The default view is the one the window binds to, so changing its grouping and
            // sorting changes what is shown without touching the collection itself.
            ICollectionView view = CollectionViewSource.GetDefaultView(Messages);
            view.GroupDescriptions.Clear();
            view.SortDescriptions.Clear();

            // UTC mode groups and sorts on the DateTime property and local mode on DateTimeLocal,
            // both ascending and both grouped through DateTimeToDateConverter.
            if (isUtc)
            {
                view.GroupDescriptions.Add(new PropertyGroupDescription("DateTime", new DateTimeToDateConverter()));
                view.SortDescriptions.Add(new System.ComponentModel.SortDescription("DateTime", ListSortDirection.Ascending));
            }
            else
            {
                view.GroupDescriptions.Add(new PropertyGroupDescription("DateTimeLocal", new DateTimeToDateConverter()));
                view.SortDescriptions.Add(new System.ComponentModel.SortDescription("DateTimeLocal", ListSortDirection.Ascending));
            }

            // Trigger a refresh
            lock (messagesLock)
            {
                // Adding a blank message and removing it straight away raises two collection
                // change notifications, so bound controls redraw under the new rules; the lock
                // keeps other writers from interleaving with the temporary item.
                Messages.Add(new MessageModel());
                Messages.RemoveAt(Messages.Count - 1);
            }
        }

        private void SortCollections()
        {
            ICollectionView view = CollectionViewSource.GetDefaultView(Receivers);
            view.SortDescriptions.Clear();
            // An empty property name sorts by the item itself, so both string lists show in
            // ascending order of their text.
            view.SortDescriptions.Add(new System.ComponentModel.SortDescription(string.Empty, ListSortDirection.Ascending));

            view = CollectionViewSource.GetDefaultView(SavedMessages);
            view.SortDescriptions.Clear();
            view.SortDescriptions.Add(new System.ComponentModel.SortDescription(string.Empty, ListSortDirection.Ascending));
        }

        private void OnSavedMessagesSelectionChanged(string msg)
        {
            // Choosing a saved text replaces whatever is in the message box.
            MessageText = msg;
        }

        //-----
        // Props
        //---

        // Collections
        public ObservableCollection<MessageModel> Messages { get; }
        public ObservableCollection<string> Receivers { get; }
        public ObservableCollection<string> SavedMessages { get; }

        // Configuration
        public MessagingConfig Config { get; }
        public MessagingData Data { get; }

        // Messages
        IMessenger Messenger { get; }

        // IVersionInfo
        public string ProductName => fvi.ProductName;

        /// <summary>
        /// Example: product version parts 2, 16 and 3 give "2.16.3"; the fourth part is left out.
        /// </summary>
        public string ProductVersion => $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";

        public string BuildType => Common.ArchitectureType();

        /// <summary>
        /// The file's private part is padded to four digits, so 7 shows as "0007".
        /// </summary>
        public string Build => $"{fvi.FilePrivatePart:0000}";

        // Commands
        public RelayCommand WindowCloseCommand { get; }

        public RelayCommand ShowSettingsCommand { get; }

        public RelayCommand LayoutSaveCommand { get; }

        public RelayCommand<bool> ClockEnabledCommand { get; }

        public RelayCommand<object> OpenHelpCommand { get; }

        public RelayCommand<MouseWheelEventArgs> MouseZoomCommand { get; }

        public RelayCommand KeyboardZoomInCommand { get; }

        public RelayCommand KeyboardZoomOutCommand { get; }

        public RelayCommand KeyboardZoomResetCommand { get; }

        public RelayCommand KeyboardF2Command { get; }

        public RelayCommand KeyboardEscapeCommand { get; }

        public RelayCommand SendMessageCommand { get; }

        public RelayCommand<string> ReceiverSelectionChangedCommand { get; }

        public RelayCommand<string> SavedMessagesSelectionChangedCommand { get; }

        public RelayCommand<string> DeleteReusableMessageCommand { get; }

        public RelayCommand<bool> DateTimeKindChangedCommand { get; }

        public RelayCommand<object> MessageSelectedCommand { get; }

        public RelayCommand<object> DeleteMessageCommand { get; }

        public RelayCommand DeleteAllMessagesCommand { get; }

        public RelayCommand<object> SaveMessageTextCommand { get; }

        public RelayCommand<object> CopyMessageTextCommand { get; }

        public RelayCommand<string> ReceiverLostFocusCommand { get; }

        public RelayCommand<object> DefaultColorsCommand { get; }

        //-----
        // Bindable Dependency Properties
        //---

        // Controls the DataColumn in the UI
        public static readonly DependencyProperty SettingsVisibleProperty = DependencyProperty.Register(nameof(SettingsVisible), typeof(bool), typeof(MessagingWindowExVM), new PropertyMetadata(false));

        /// <summary>
        /// Toggled by OnShowSettings and F2; turning it off triggers a configuration write.
        /// </summary>
        public bool SettingsVisible
        {
            get { return (bool)GetValue(SettingsVisibleProperty); }
            set { SetValue(SettingsVisibleProperty, value); }
        }

        // Property bound to the message TextBox.
        /*** NOTE: We cannot use Binding with the TextBox.Text property (which you'd expect is how to use this property)
         * because the TextBox.Text property does two-way binding, where each change to the TextBox.Text causes this
         * property to be updated and changes to this proprety cause the TextBox.Text to be updated. The problem for us
         * is that TextBox.Text also fires when the TextBox.Text value is set from the code (i.e. OnDXCall, for instance),
         * which causes the TextBox.Text call to be blocked as being "in edit" and "edit warning" appears.
         ***/
        public static readonly DependencyProperty MessageTextProperty = DependencyProperty.Register(nameof(MessageText), typeof(string), typeof(MessagingWindowExVM), new PropertyMetadata(string.Empty));

        public string MessageText
        {
            get { return (string)GetValue(MessageTextProperty); }
            set { SetValue(MessageTextProperty, value); }
        }

        public static readonly DependencyProperty ReceiverProperty = DependencyProperty.Register(nameof(Receiver), typeof(string), typeof(MessagingWindowExVM), new PropertyMetadata(string.Empty));

        public string Receiver
        {
            get { return (string)GetValue(ReceiverProperty); }
            set { SetValue(ReceiverProperty, value); }
        }

        public static readonly DependencyProperty IsBusySendMessageProperty = DependencyProperty.Register(nameof(IsBusySendMessage), typeof(bool), typeof(MessagingWindowExVM), new PropertyMetadata(false));

        public bool IsBusySendMessage
        {
            get { return (bool)GetValue(IsBusySendMessageProperty); }
            set { SetValue(IsBusySendMessageProperty, value); }
        }

        public static readonly DependencyProperty IsBusyOnlineCheckProperty = DependencyProperty.Register(nameof(IsBusyOnlineCheck), typeof(bool), typeof(MessagingWindowExVM), new PropertyMetadata(false));

        public bool IsBusyOnlineCheck
        {
            get { return (bool)GetValue(IsBusyOnlineCheckProperty); }
            set { SetValue(IsBusyOnlineCheckProperty, value); }
        }

        // Bound to the status bar
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register(nameof(Status), typeof(string), typeof(MessagingWindowExVM), new PropertyMetadata(string.Empty));

        public string Status
        {
            get { return (string)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        public static readonly DependencyProperty IsOnlineProperty = DependencyProperty.Register(nameof(IsOnline), typeof(bool?), typeof(MessagingWindowExVM), new PropertyMetadata(null));

        /// <summary>
        /// Three states: null while unknown or being checked, otherwise the value from the last
        /// status reply. Each new lookup and the Esc clear reset it to null.
        /// </summary>
        public bool? IsOnline
        {
            get { return (bool?)GetValue(IsOnlineProperty); }
            set { SetValue(IsOnlineProperty, value); }
        }

        // Bound to the status bar Clock
        public static readonly DependencyProperty ClockValueProperty = DependencyProperty.Register(nameof(ClockValue), typeof(string), typeof(MessagingWindowExVM), new PropertyMetadata(string.Empty));

        public string ClockValue
        {
            get { return (string)GetValue(ClockValueProperty); }
            set { SetValue(ClockValueProperty, value); }
        }

        public static readonly DependencyProperty ReceiversSelectedIndexProperty = DependencyProperty.Register(nameof(ReceiversSelectedIndex), typeof(int), typeof(MessagingWindowExVM), new PropertyMetadata(-1));

        /// <summary>
        /// -1 is WPF's no-selection index; it is used here to clear the list selection after a
        /// send, on lost focus and on Esc.
        /// </summary>
        public int ReceiversSelectedIndex
        {
            get { return (int)GetValue(ReceiversSelectedIndexProperty); }
            set { SetValue(ReceiversSelectedIndexProperty, value); }
        }

        public static readonly DependencyProperty SavedMessagesSelectedIndexProperty = DependencyProperty.Register(nameof(SavedMessagesSelectedIndex), typeof(int), typeof(MessagingWindowExVM), new PropertyMetadata(-1));

        public int SavedMessagesSelectedIndex
        {
            get { return (int)GetValue(SavedMessagesSelectedIndexProperty); }
            set { SetValue(SavedMessagesSelectedIndexProperty, value); }
        }

        /// <summary>
        /// Defaults for these colour properties are named WPF colours; OnDefaultColors writes to
        /// Config.Color rather than to these properties.
        /// </summary>
        public static readonly DependencyProperty SentMessageForegroundProperty = DependencyProperty.Register(nameof(SentMessageForeground), typeof(string), typeof(MessagingWindowExVM), new PropertyMetadata("Black"));

        public string SentMessageForeground
        {
            get { return (string)GetValue(SentMessageForegroundProperty); }
            set { SetValue(SentMessageForegroundProperty, value); }
        }

        public static readonly DependencyProperty SentMessageBackgroundProperty = DependencyProperty.Register(nameof(SentMessageBackground), typeof(string), typeof(MessagingWindowExVM), new PropertyMetadata("LightGray"));

        public string SentMessageBackground
        {
            get { return (string)GetValue(SentMessageBackgroundProperty); }
            set { SetValue(SentMessageBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ReceivedMessageForegroundProperty = DependencyProperty.Register(nameof(ReceivedMessageForeground), typeof(string), typeof(MessagingWindowExVM), new PropertyMetadata("White"));

        public string ReceivedMessageForeground
        {
            get { return (string)GetValue(ReceivedMessageForegroundProperty); }
            set { SetValue(ReceivedMessageForegroundProperty, value); }
        }

        public static readonly DependencyProperty ReceivedMessageBackgroundProperty = DependencyProperty.Register(nameof(ReceivedMessageBackground), typeof(string), typeof(MessagingWindowExVM), new PropertyMetadata("RoyalBlue"));

        public string ReceivedMessageBackground
        {
            get { return (string)GetValue(ReceivedMessageBackgroundProperty); }
            set { SetValue(ReceivedMessageBackgroundProperty, value); }
        }

        /// <summary>
        /// Used in this class only to flush pending log output when the window closes.
        /// </summary>
        static readonly Logger Nlog = MyNLogger.LogManager(typeof(MessagingWindowExVM).FullName);

        private void OnWindowClose()
        {
            // Closing is requested through the messenger with the WindowClose token instead of
            // closing directly, leaving the work to whichever recipient handles that token.
            _ = Messenger.Send(new WidowOperationMessage("Messaging {89BEB15F-80E4-4897-9DFD-D85310C98C7B}"), MessageToken.WindowClose);
        }

        /// <summary>
        /// Detaches and stops the clock, disposes the current lookup's token source and unregisters
        /// every messenger handler, so no further replies or DX changes reach this instance once
        /// the window is gone.
        /// </summary>
        public void OnWindowClosing()
        {
            tmrClock.Tick -= TmrClock_Tick;
            tmrClock.Stop();
            ctsOnlineCheck?.Dispose();
            Nlog.Factory.Flush();
            Messenger.UnregisterAll(this);
        }

        private void TmrClock_Tick(object sender, EventArgs e)
        {
            // The clock always shows UTC, whatever the UTC or local setting used for messages.
            ClockValue = DateTime.UtcNow.ToString(clockFormat);
        }

        private void OnShowSettings()
        {
            SettingsVisible = !SettingsVisible;

            // If we just turned off the DataGrid, save the configuration (it might have changed!)
            if (!SettingsVisible)
            {
                // Sends the same window operation message with the ConfigWrite token as
                // OnLayoutSave does.
                _ = Messenger.Send(new WidowOperationMessage("Messaging {89BEB15F-80E4-4897-9DFD-D85310C98C7B}"), MessageToken.ConfigWrite);
            }
        }

        private void OnLayoutSave()
        {
            _ = Messenger.Send(new WidowOperationMessage("Messaging {89BEB15F-80E4-4897-9DFD-D85310C98C7B}"), MessageToken.ConfigWrite);
        }

        private void OnClockEnabled(bool b)
        {
            // Driven at startup by Config.IsClockEnabled and afterwards by the clock toggle
            // command; stopping leaves the last shown time in ClockValue.
            if (b)
            {
                tmrClock.Start();
            }
            else
            {
                tmrClock.Stop();
            }
        }

        private void OnOpenHelp(object obj)
        {
            // The help file path is relative to the current working directory.
            _ = HelpLib.ShowHelpTopic(@".\Help\JTAlertV2Help.chm", @"T_Messaging_Window.html");
        }

        private void OnKeyboardF2()
        {
            OnShowSettings();
        }

        private void OnKeyboardEsc()
        {
            // Esc clears the pending message and receiver without sending anything.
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

        private void OnClearMessage()
        {
            // Cancelling the token also ends any pending online-check wait, whose finally block
            // then clears the busy flag again.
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

        private void OnMouseZoom(MouseWheelEventArgs e)
        {
            // The sign of the wheel delta picks the direction, and a zero delta does nothing.
            if (e.Delta > 0)
            {
                ZoomIn();
            }
            else if (e.Delta < 0)
            {
                ZoomOut();
            }
        }

        private void ZoomIn()
        {
            // The limit is checked before the step, so the scale can end slightly past it: from
            // 2.98 one step gives 3.03, after which further zoom-in is refused.
            if (Config.Window.ZoomScale >= 3)      // Max zoom level 3x
            {
                return;
            }

            Config.Window.ZoomScale += 0.05;
        }

        private void ZoomOut()
        {
            // Likewise, from 0.52 one step gives 0.47, after which further zoom-out is refused.
            if (Config.Window.ZoomScale <= 0.5)      // Min zoom level 0.5x
            {
                return;
            }

            Config.Window.ZoomScale -= 0.05;
        }

        private void ZoomReset()
        {
            Config.Window.ZoomScale = 1.0001;   // Due to weird rounding issues, this will work better.
        }

        private void OnDefaultColors(object obj)
        {
            // Picks the default set that matches the current light or dark theme and replaces the
            // sent and received background, foreground and border colours in the configuration.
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
    }
}
