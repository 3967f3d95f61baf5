/*
 * Code-behind for a band heat window. Once the window handle exists, it takes its view model from
 * the DataContext and applies the OS dark or light title bar. It then routes user input to that
 * view model: Ctrl+wheel zooms, Alt+left-drag moves the window, and every command bound to
 * AllCommands_CanExecute stays enabled. On load it hooks the host window's resize so the options
 * popup is re-positioned.
 */
using JTAlertV2.Manager.Windows.Models;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using JTAlertV2.Wpf;
using GALNONIX.Common.Resources.OS;
using System.Windows.Controls;
using System.Windows.Markup;

namespace JTAlertV2.Manager.Windows.BandHeat
{
    [DebuggerDisplay("{this.DumpMeString()}")]
    public partial class BandHeatWindowEx : MyWindow, IComponentConnector
    {
        public BandHeatWindowEx()
            : base()
        {
            InitializeComponent();
            isAllowDarkTheme = true;                //  So we can turn on dark mode for this window
        }


        public static readonly DependencyProperty TestColorProperty =
            DependencyProperty.Register("TestColor",
                typeof(object),
                typeof(BandHeatWindowEx),
                new PropertyMetadata(null));


        BandHeatWindowExVM vm = null;
        readonly bool isAllowDarkTheme;
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The view model is read here rather than in the constructor, so the DataContext must
            // be set before the window is shown; ForceTopmost and the wheel handler both use this
            // field.
            vm = this.DataContext as BandHeatWindowExVM;

            // https://learn.microsoft.com/en-us/windows/apps/desktop/modernize/apply-windows-themes
            hWnd = new WindowInteropHelper(this).EnsureHandle();
            bool isLightTheme = GALNONIX.Common.Resources.OS.Theme.IsLightTheme();
            // The title bar is dark only when the OS is not using a light theme and this window
            // allows dark mode; for example, an OS dark theme with isAllowDarkTheme true gives a
            // dark title bar.
            bool isDarkMode = !isLightTheme && isAllowDarkTheme;
            Theme.UseImmersiveDarkMode(hWnd, isDarkMode);
            Theme.SetActiveColors(hWnd);
        }

        IntPtr hWnd;

        private void ForceTopmost()
        {
            if (vm.Config.Window.IsTopMost)
            {
                this.Topmost = true;
                this.Focus();
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
            {
                DragMove();
            }
        }

        private void ControlSetFocused(object sender, ContextMenuEventArgs e)
        {
            var o = sender as Control;
            o?.Focus();
        }

        private void AllCommands_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // This tests equality rather than HasFlag, so Ctrl+Shift+wheel or Ctrl+Alt+wheel is
            // not treated as a zoom.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                //      control + wheel
                if (vm.MouseZoomCommand.CanExecute(e))
                {
                    vm.MouseZoomCommand.Execute(e);
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window win = Window.GetWindow(sp);
            if (win is not null)
            {
                win.SizeChanged += (sender, e) =>
                {
                    //  The popup doesn't track the parent windows edge perfectly using the HorizontalOffset. Slight of hand needs to be done to work that out
                    var xOffset = PopupOptions.HorizontalOffset;
                    // Moving the offset by a tiny amount and back makes the popup recompute its
                    // position against the resized window; assigning the same value alone would
                    // not register as a change.
                    PopupOptions.HorizontalOffset = xOffset + .001;
                    PopupOptions.HorizontalOffset = xOffset;
                };
            }
        }
    }
}
