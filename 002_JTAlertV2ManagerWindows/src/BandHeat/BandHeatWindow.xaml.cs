/*
 * Code-behind for the band heat window. It applies the theme, builds a BandHeatWindowVM from the
 * config, heat data and messenger, and makes that view model its DataContext. Its handlers pass
 * user input on to the view model: Ctrl plus the mouse wheel zooms, and closing runs the view
 * model's closing command. Shift plus a left drag moves the window. While the config asks for it,
 * the window pushes itself back on top whenever it loses activation.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommunityToolkit.Mvvm.Messaging;

using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Shared;
using GALNONIX.Common.Resources;

namespace JTAlertV2.Manager.Windows.BandHeat
{
    /// <summary>
    /// Interaction logic for BandHeatWindow.xaml
    /// </summary>
    public partial class BandHeatWindow : Window
    {
        private readonly BandHeatWindowVM vm;
        private readonly bool isAllowDarkTheme;

        public static readonly DependencyProperty TestColorProperty =
            DependencyProperty.Register("TestColor",
                typeof(object), typeof(BandHeatWindow), new PropertyMetadata(default(object)));

        public BandHeatWindow(
            BandHeatConfig config,
            ActivityBandHeat heat,
            IMessenger messenger,
            JTAppType jtAppType)
        {
            // The theme colours are set before InitializeComponent, so they are already in place
            // while the XAML is built.
            isAllowDarkTheme = ThemeHelper.ThemeRequired() == ThemeType.Dark;
            ThemeHelper.SetThemeColors(isAllowDarkTheme);

            InitializeComponent();
            vm = new BandHeatWindowVM(config, heat, messenger);
            DataContext = vm;

            // This runs on every loss of activation, so a topmost window takes focus back each
            // time another window is activated.
            Deactivated += (object sender, EventArgs args) =>
            {
                ForceTopmost();
                return;
            };

            // An existing CloseAction is kept; only a missing one is set to Close, which lets the
            // view model close this window.
            if (vm.CloseAction is null)
                vm.CloseAction = new(Close);

            this.Icon = IconHelper.WindowIcon(jtAppType);
        }

        private void ForceTopmost()
        {
            if (vm.Config.Window.IsTopMost)
            {
                Topmost = true;
                _ = Focus();
            }
        }

        // Tells the view model the window is going, so it announces the close and drops its
        // messenger registrations.
        private void This_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            vm.WindowClosingCommand.Execute(null);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging needs Shift held, so an ordinary left click still reaches the controls
            // under the pointer.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                DragMove();
            }
        }

        private void ControlSetFocused(object sender, ContextMenuEventArgs e)
        {
            // Moves keyboard focus to the control whose context menu is opening.
            if (sender is Control ctl)
                ctl.Focus();
        }

        private void AllCommands_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Every routed command bound to this handler is always enabled.
            e.CanExecute = true;
        }

        private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // This needs exactly Control; Control plus Shift or Alt does not zoom.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (vm.MouseZoomCommand.CanExecute(e))
                    vm.MouseZoomCommand.Execute(e);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var parent = Window.GetWindow(sp);
            if (parent is not null)
            {
                parent.SizeChanged += (object sender3, SizeChangedEventArgs e2) =>
                {
                    // A WPF Popup does not move when its host resizes. Shifting HorizontalOffset
                    // by 0.001 and back makes it recompute its placement, so it stays attached to
                    // the window.
                    double horizontalOffset = PopupOptions.HorizontalOffset;
                    PopupOptions.HorizontalOffset = horizontalOffset + 0.001;
                    PopupOptions.HorizontalOffset = horizontalOffset;
                    return;
                };
            }
        }
    }
}
