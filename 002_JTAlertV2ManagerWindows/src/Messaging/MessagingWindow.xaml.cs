/*
 * Code-behind for the messaging window. It builds the view model from the configuration and the
 * shared collections, either bundled in MessagingData or passed one by one. It registers each
 * collection's lock with WPF so bindings can read collections changed on other threads. It applies
 * the light or dark theme to the content and the title bar. It then hooks window messages so the
 * system menu cannot move the window while its position is locked. The remaining handlers pass UI
 * events on to view model commands and keep focus on the message box.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.CommonControls;
using GALNONIX.Common.Collections;
using GALNONIX.Common.Resources;
using GALNONIX.Common.Resources.OS;
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Shared;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;

namespace JTAlertV2.Manager.Windows.Messaging;

public partial class MessagingWindow
{
    // Block moving the window through the system menu while its position is locked
    private const int WM_SYSCOMMAND = 0x0112;
    private const int SC_MOVE = 0xf010;

    /// <summary>
    /// Created in the constructor; every handler below dereferences it.
    /// </summary>
    private readonly MessagingWindowVM vm;
    /// <summary>
    /// Decided once at construction and reused in OnSourceInitialized, so the title bar matches the
    /// colors set before the XAML loaded.
    /// </summary>
    private readonly bool isAllowDarkTheme;
    /// <summary>
    /// Zero until OnSourceInitialized runs; the activation handlers pass it to the theme calls.
    /// </summary>
    private nint hWnd;

    #region Constructor

    public MessagingWindow(MessagingConfig config, MessagingData data, IMessenger messenger, JTAppType jtAppType)
    {
        // Theme colors are set before InitializeComponent, so they are already in place when the
        // XAML is loaded.
        this.isAllowDarkTheme = ThemeHelper.ThemeRequired() == ThemeType.Dark;
        ThemeHelper.SetThemeColors(isAllowDarkTheme);

        // Registered before InitializeComponent and before the view model exists, so the bindings
        // the XAML creates already find each collection's lock.
        BindingOperations.EnableCollectionSynchronization(data.Messages, data.MessagesLockObject);
        BindingOperations.EnableCollectionSynchronization(data.Receivers, data.ReceiversLockObject);
        BindingOperations.EnableCollectionSynchronization(data.Contacts, data.ContactsLockObject);
        BindingOperations.EnableCollectionSynchronization(data.SavedMessages, data.SavedMessagesLockObject);

        InitializeComponent();

        vm = new MessagingWindowVM(config, data, messenger);
        DataContext = vm;
        PopupOptions.CustomPopupPlacementCallback = Common.OptionsPopupPlacement;

        // The ??= keeps any close action the view model already set; otherwise its close request
        // closes this window.
        vm.CloseAction ??= Close;

        //// Keep the taskbar icon in sync with the rest of the application
        Icon = JTAlertV2.Manager.Windows.Helpers.IconHelper.WindowIcon(jtAppType);
    }

    /// <summary>
    /// Runs the same steps as the first constructor, with each collection and its lock given
    /// separately.
    /// </summary>
    public MessagingWindow(MessagingConfig config, ObservableCollectionEx<MessageModel> messages, object messagesLockObject, ObservableCollection<string> receivers, object receiversLockObject, ObservableCollection<ContactModel> contacts, object contactsLockObject, ObservableCollection<string> savedMessages, object savedMessagesLockObject, IMessenger messenger, JTAppType jtAppType)
    {
        this.isAllowDarkTheme = ThemeHelper.ThemeRequired() == ThemeType.Dark;
        ThemeHelper.SetThemeColors(isAllowDarkTheme);

        BindingOperations.EnableCollectionSynchronization(messages, messagesLockObject);
        BindingOperations.EnableCollectionSynchronization(receivers, receiversLockObject);
        BindingOperations.EnableCollectionSynchronization(contacts, contactsLockObject);
        BindingOperations.EnableCollectionSynchronization(savedMessages, savedMessagesLockObject);

        InitializeComponent();

        vm = new MessagingWindowVM(config, messages, messagesLockObject, receivers, receiversLockObject, contacts, contactsLockObject, savedMessages, savedMessagesLockObject, messenger);
        DataContext = vm;
        PopupOptions.CustomPopupPlacementCallback = Common.OptionsPopupPlacement;

        vm.CloseAction ??= Close;

        //// Keep the taskbar icon in sync with the rest of the application
        Icon = JTAlertV2.Manager.Windows.Helpers.IconHelper.WindowIcon(jtAppType);
    }

    #endregion

    #region Overrides

    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);

        // EnsureHandle creates the native handle if needed; the theme, the hook and the activation
        // colors all use it.
        hWnd = new WindowInteropHelper(this).EnsureHandle();

        Theme.UseImmersiveDarkMode(hWnd, isAllowDarkTheme);

        //// Block moving the window through the system menu while its position is locked
        var source = HwndSource.FromHwnd(hWnd);
        // If no HwndSource is found, no hook is added and moving is never blocked.
        source?.AddHook(WndProc);
    }

    private nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
    {
        if (msg == WM_SYSCOMMAND)
        {
            // The low four bits of a WM_SYSCOMMAND wParam are used by the system, so they are
            // masked off before comparing with SC_MOVE.
            var command = ((IntPtr)wParam).ToInt32() & 0xfff0;
            if (command == SC_MOVE && vm != null)
            {
                // Handled true swallows the move while locked; false lets normal processing go on.
                // The return value is zero in every case.
                handled = vm.Config.Window.IsPositionLocked;
            }
        }

        return IntPtr.Zero;
    }

    #endregion

    #region Commands

    private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // Only Ctrl alone zooms, so Ctrl+Shift+wheel does not; the event is not marked handled.
        if (Keyboard.Modifiers == ModifierKeys.Control && vm.MouseZoomCommand.CanExecute(e))
        {
            vm.MouseZoomCommand.Execute(e);
        }
    }

    private void TxtMessage_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Shift+Enter passes through to the text box, but Ctrl+Enter also sends, because only
        // Shift alone is excluded.
        if (vm.Config.IsSendOnEnter && e.Key == Key.Enter && Keyboard.Modifiers != ModifierKeys.Shift)
        {
            vm.SendMessageCommand.Execute(null);
            // Stops the Enter that sent the message from also reaching the text box.
            e.Handled = true;
        }
    }

    private void BtnDefault_Click(object sender, RoutedEventArgs e)
    {
        Keyboard.Focus(txtMessage);
    }

    private void CboReceiver_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // A reset of the selection to -1 passes no item, so the receiver is kept.
        if (cboReceiver.SelectedItem is string call)
        {
            vm.ReceiverSelectionChangedCommand.Execute(call);
        }

        // Focus returns to the message box after any selection change, even one with no item.
        Keyboard.Focus(txtMessage);
    }

    private void CboSaveMsgs_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (cboSaveMsgs.SelectedItem is string msg)
        {
            vm.SavedMessagesSelectionChangedCommand.Execute(msg);
        }

        Keyboard.Focus(txtMessage);
    }

    private void TxtReceiver_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        // Passes the typed text, so a call entered by hand reaches the view model.
        vm.ReceiverLostFocusCommand.Execute(txtReceiver.Text);
    }

    private void This_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // This handler never sets e.Cancel, so the close always goes ahead.
        vm.WindowClosingCommand.Execute(null);
    }

    private void ControlSetFocused(object sender, ContextMenuEventArgs e)
    {
        if (sender is Control control)
        {
            // Gives the right-clicked control focus while its context menu is open.
            control.Focus();
        }
    }

    private void AllCommands_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Every routed command bound to this handler is always enabled.
        e.CanExecute = true;
    }

    #endregion

    #region Events

    private void This_Activated(object sender, EventArgs e)
    {
        // The title bar colors follow activation, switching back in This_Deactivated.
        Theme.SetActiveColors(hWnd);
    }

    private void This_Deactivated(object sender, EventArgs e)
    {
        Theme.SetInactiveColors(hWnd);
    }

    #endregion
}
