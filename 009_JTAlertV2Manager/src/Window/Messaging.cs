/*
 * Opens the messaging window once and afterwards shows it again, activating it in both cases so it
 * takes focus. A new window is built on its own STA background thread running a dispatcher loop.
 * It receives the shared message, receiver, contact and saved-message collections, each paired
 * with its lock object, plus the messenger and app type.
 */
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Collections;
using JTAlertV2.Manager.Windows.Messaging;
using JTAlertV2.Shared;
using System.Collections.ObjectModel;
using JTAlertV2.Manager.Windows.Models;

namespace JTAlertV2.Manager.Window;

public class Messaging
{
    private static readonly Lazy<Messaging> Lazy = new(() => new Messaging());
    public MessagingWindow? Instance;

    private Messaging()
    {
    }

    public static Messaging Singleton => Lazy.Value;

    public void Open(MessagingConfig config,
        ObservableCollectionEx<MessageModel> messages, object messagesLockObject,
        ObservableCollection<string?> receivers, object receiversLockObject,
        ObservableCollection<ContactModel> contacts, object contactsLockObject,
        ObservableCollection<string> savedMessages, object savedMessagesLockObject,
        IMessenger messenger, JTAppType jtAppType)
    {
        if (Instance != null)
        {
            // Passing true brings an already open window forward and gives it focus.
            Instance.WinShow(true);
            return;
        }

        var thread = new Thread(() =>
        {
            Instance = new MessagingWindow(config, messages, messagesLockObject, receivers, receiversLockObject,
                contacts, contactsLockObject, savedMessages, savedMessagesLockObject, messenger, jtAppType);
            Instance.WinOpen();
            Instance.WinShow(true);
            // The window thread pauses 100 ms after showing the window, before the Closed handler
            // is attached and the message loop starts.
            Thread.Sleep(100);
            Instance.Closed += OnClosed;
            System.Windows.Threading.Dispatcher.Run();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
    }

    private void OnClosed(object? sender, EventArgs e)
    {
        Instance!.Closed -= OnClosed;
        Instance = null;
    }
}
