/*
 * Code-behind for the spotters window. The constructor registers the spotters collection's lock
 * with WPF, makes a new view model the data context, and forwards window closing to that view
 * model's command. Once the native handle exists, a message hook cancels the system Move command
 * while the configured position lock is on. Ctrl plus mouse wheel goes to the view model's zoom
 * command, and a right-click on a column header goes to its column-hide command.
 */
using CommunityToolkit.Mvvm.Messaging;
using JetBrains.Annotations;
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.Spotters.Config;
using JTAlertV2.Manager.Windows.Spotters.Models;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using IMessenger = CommunityToolkit.Mvvm.Messaging.IMessenger;

namespace JTAlertV2.Manager.Windows.Spotters;

/// <summary>
/// Interaction logic for SpottersWindow.xaml
/// </summary>
public partial class SpottersWindow : Window
{

  private const int WM_SYSCOMMAND = 0x0112;
  private const int SC_MOVE = 0xF010;

  // view model
  private readonly SpottersWindowVM vm;

  public SpottersWindow([NotNull] SpottersConfig config, IMessenger messenger, SpottersInfo spottersInfo, JTAppType jtAppType )
  {
    // Done before InitializeComponent so that bindings created there already use the lock when
    // other threads change the collection.
    BindingOperations.EnableCollectionSynchronization( spottersInfo.Spotters, spottersInfo.SpottersLock );

    this.InitializeComponent();

    this.vm = new SpottersWindowVM(config, messenger, spottersInfo);
    this.DataContext = this.vm;

    this.PopupOptions.CustomPopupPlacementCallback = Common.OptionsPopupPlacement;

    this.SourceInitialized += this.DXCallWindow_SourceInitialized;
    this.Closing += ( _, _ ) => this.vm.WindowClosingCommand.Execute( null );

    // Only sets Close when the view model has no close action of its own.
    if ( vm.CloseAction is null ) 
    {
      vm.CloseAction = Close;
    }

    Icon = IconHelper.WindowIcon( jtAppType );
  }

  private void DXCallWindow_SourceInitialized( object sender, EventArgs e )
  {
    WindowInteropHelper windowInteropHelper = new WindowInteropHelper( this );
    HwndSource source = HwndSource.FromHwnd( windowInteropHelper.Handle );
    // The hook is added on SourceInitialized because the window handle only exists from that
    // point.
    source?.AddHook( this.WndProc );
  }

  private IntPtr WndProc( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled )
  {
    // disable the window system menu Move command, user must use taskbar if they need to move the window
    if ( msg == WM_SYSCOMMAND )
    {
      // Windows uses the low four bits of the command, so dragging the title bar (0xF012) masks to
      // 0xF010 and is caught too.
      int command = wParam.ToInt32() & 0xfff0;
      if ( command == SC_MOVE )
      {
        // are we locked?
        if ( vm is not null )
        {
          // if locked, disable move, otherwise ignore windows command
          handled = vm.Config.Window.IsPositionLocked;
        }
      }
    }

    // Setting handled to true keeps the move from starting.
    return IntPtr.Zero;
  }

  private void This_PreviewMouseWheel( object sender, MouseWheelEventArgs e )
  {
    // Only plain Ctrl counts, so Ctrl+Shift plus the wheel does not zoom.
    if ( Keyboard.Modifiers == ModifierKeys.Control )
    {
      if ( this.vm.MouseZoomCommand.CanExecute( e ) )
      {
        this.vm.MouseZoomCommand.Execute( e );
      }
    }
  }

  private void DataGridColumnHeader_MouseRightButtonDown( object sender, MouseButtonEventArgs e )
  {
    this.vm.ColumnHideCommand.Execute( null );
  }
}
