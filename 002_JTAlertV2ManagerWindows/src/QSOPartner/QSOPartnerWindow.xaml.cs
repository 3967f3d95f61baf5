/*
 * Hosts the window for one callsign's details, with the view model built from the given config,
 * messenger, instance number and callsign info. The constructor registers locks so the bound
 * collections can change off the UI thread, and routes window closing to the view model. Once the
 * native handle exists, a window-procedure hook blocks moving while the configured position lock
 * is on. Edits to the log grid and path fields and Ctrl+wheel are passed on to view-model
 * commands.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.QSOPartner.Config;
using JTAlertV2.Manager.Windows.QSOPartner.Models;
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;

namespace JTAlertV2.Manager.Windows.QSOPartner
{
    public partial class QSOPartnerWindow : Window
    {
        private readonly QSOPartnerWindowVM vm;

        public QSOPartnerWindow(QSOPartnerConfig config,IMessenger messenger, int instance,CallsignInfo callsignInfo,JTAppType jtAppType)
        {
            // Done before InitializeComponent so the bindings it creates already use each
            // collection's lock.
            BindingOperations.EnableCollectionSynchronization(callsignInfo.BandsConfirmed, callsignInfo.BandsConfirmedLock);
            BindingOperations.EnableCollectionSynchronization(callsignInfo.BandsConfirmedDxcc, callsignInfo.BandsConfirmedDxccLock);
            BindingOperations.EnableCollectionSynchronization(callsignInfo.QSOHistory, callsignInfo.QSOHistoryLock);
            InitializeComponent();
            vm = new QSOPartnerWindowVM(config,messenger,instance, callsignInfo);
            DataContext = vm;
            PopupOptions.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(Common.OptionsPopupPlacement);
            SourceInitialized += QSOPartnerWindow_SourceInitialized;
            Closing += (_, _) => vm.WindowClosingCommand.Execute(null);
            // Assigned only when the view model has none, which lets the view model close this
            // window.
            if (vm.CloseAction == null) { vm.CloseAction = Close; }
            Icon = IconHelper.WindowIcon(jtAppType);
        }

        /// <summary>
        /// SourceInitialized is the earliest point where the native handle exists, so the hook
        /// cannot be added in the constructor.
        /// </summary>
        private void QSOPartnerWindow_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr windowHandle = new WindowInteropHelper(this).Handle;
            HwndSource source = HwndSource.FromHwnd(windowHandle);
            source?.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_SYSCOMMAND = 0x0112;
            const int SC_MOVE = 0xF010;
            if (msg == WM_SYSCOMMAND)
            {
                // Windows uses the low four bits internally, so they are masked off; for example,
                // 0xF012 from a title-bar drag becomes 0xF010.
                int command = wParam.ToInt32() & 0xfff0;
                if (command == SC_MOVE)
                {
                    // Setting handled swallows the move command, so the window stays put while
                    // locked. Zero is returned in every case.
                    if(vm!=null) { handled = vm.Config.Window.IsPositionLocked; }
                }
            }
            return IntPtr.Zero;
        }

        // Distance and heading follow the grid and path the user enters in the log fields.
        private void LogGrid_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            vm.GridChangedCommand.Execute(null);
        }

        private void LogPath_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            vm.PathChangedCommand.Execute(null);
        }

        private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // This needs Ctrl alone, so Ctrl+Shift does not count, and any other wheel event goes
            // on to normal scrolling.
            if (Keyboard.Modifiers == ModifierKeys.Control && vm.MouseZoomCommand.CanExecute(e))
            {
                vm.MouseZoomCommand.Execute(e);
            }
        }
    }
}
