/*
 * View model for the band heat window that holds the shared config and heat data, exposes product
 * version strings from the entry assembly, and wires relay commands to handlers. Zoom commands
 * step Config.Window.ZoomScale by 0.05 within a bounded range. The defaults command resets the six
 * color levels from a dark or light palette. Settings, close and F11 requests are sent as
 * messenger messages rather than acting on windows directly. OnWindowClosing is the cleanup step
 * for when the window closes: it flushes the logger and unregisters this instance from the
 * messenger.
 */
using GALNONIX.Core;
using JTAlertV2.Manager.Windows.BandHeat.Models;
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Shared;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Common.Resources;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Resources.OS;

namespace JTAlertV2.Manager.Windows.BandHeat
{
    using ColorDefaultsDark = JTAlertV2.Manager.Windows.BandHeat.Models.ColorDefaultsDark;
    using ColorDefaultsLight = JTAlertV2.Manager.Windows.BandHeat.Models.ColorDefaultsLight;

    public class BandHeatWindowExVM : DependencyObject, IVersionInfo
    {
        readonly FileVersionInfo fvi;
        static readonly NLog.Logger Nlog = MyNLogger.LogManager(typeof(BandHeatWindowExVM).FullName);
        public Action CloseAction { get; set; }
        public ActivityBandHeat Heat { get; }
        public BandHeatConfig Config { get; }
        /// <summary>
        /// The config's window icon is overwritten for the given app type each time a view model is
        /// built, and version info is read once from the entry assembly's file.
        /// </summary>
        public BandHeatWindowExVM(BandHeatConfig config, ActivityBandHeat heat, JTAppType jtAppType)
        {
            this.Config = config;
            this.Heat = heat;
            // This uses the shared default messenger, so messages sent here reach any recipient
            // registered with it elsewhere.
            this.Messenger = WeakReferenceMessenger.Default;
            this.Config.Window.Icon = IconHelper.WindowIcon(jtAppType);

            fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);

            WindowCloseCommand = new RelayCommand(OnWindowClose);
            ShowSettingsCommand = new RelayCommand(OnShowSettings);
            DefaultsCommand = new RelayCommand(OnDefaults);
            OpenHelpCommand = new RelayCommand<object>(OnOpenHelp);
            MouseZoomCommand = new RelayCommand<MouseWheelEventArgs>(OnMouseZoom);
            KeyboardZoomInCommand = new RelayCommand(OnKeyboardZoomIn);
            KeyboardZoomOutCommand = new RelayCommand(OnKeyboardZoomOut);
            KeyboardZoomResetCommand = new RelayCommand(OnKeyboardZoomReset);
            KeyboardF2Command = new RelayCommand(OnKeyboardF2);
            KeyboardF11Command = new RelayCommand(OnKeyboardF11);
        }

        private void OnOpenHelp(object obj)
        {
            HelpLib.ShowHelpTopic(".\\Help\\JTAlertV2Help.chm", "T_BandHeat_Window.html");
        }


        /// <summary>
        /// Toggled by OnShowSettings and hidden by default.
        /// </summary>
        public static readonly DependencyProperty SettingsVisibleProperty =
            DependencyProperty.Register("SettingsVisible",
                typeof(bool),
                typeof(BandHeatWindowExVM),
                new FrameworkPropertyMetadata(false));


        public static readonly DependencyProperty ColorBand2200mProperty =
            DependencyProperty.Register("ColorBand2200m",
                typeof(string),
                typeof(BandHeatWindowExVM),
                new PropertyMetadata(null));





        private IMessenger Messenger { get; }

        public string ProductName
        {
            get { return fvi.ProductName; }
        }

        public string ProductVersion
        {
            // Only the major, minor and build parts are shown, for example 2.16.5, whatever the
            // private part holds.
            get { return $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}"; }
        }

        public string Build
        {
            // The private part is padded to four digits, so 42 becomes "0042".
            get { return $"{fvi.FilePrivatePart:0000}"; }
        }

        public string BuildType
        {
            get
            {
                return Common.ArchitectureType();
            }
        }

        public RelayCommand WindowCloseCommand { get; }
        public RelayCommand ShowSettingsCommand { get; }
        public RelayCommand SettingsClosedCommand { get; }
        public RelayCommand<MouseWheelEventArgs> MouseZoomCommand { get; }
        public RelayCommand DefaultsCommand { get; }
        public RelayCommand<Object> OpenHelpCommand { get; }
        public RelayCommand KeyboardZoomInCommand { get; }
        public RelayCommand KeyboardZoomOutCommand { get; }
        public RelayCommand KeyboardZoomResetCommand { get; }
        public RelayCommand KeyboardF2Command { get; }
        public RelayCommand KeyboardF11Command { get; }


        public bool SettingsVisible
        {
            get { return (bool)GetValue(SettingsVisibleProperty); }
            set { SetValue(SettingsVisibleProperty, value); }
        }

        /// <summary>
        /// F2 is the same toggle as the settings button, including the config write when the panel
        /// closes.
        /// </summary>
        private void OnKeyboardF2()
        {
            OnShowSettings();
        }

        private void OnShowSettings()
        {
            // Each call flips visibility. Closing the panel (true to false) sends a config write
            // request; opening it sends nothing.
            SettingsVisible = !SettingsVisible;
            if (!SettingsVisible)
            {
                Messenger.Send(new WidowOperationMessage("BandHeat {7BEB6B5D-EA17-420F-A712-070F062914C2}"), MessageToken.ConfigWrite);
            }
        }

        private void OnKeyboardF11()
        {
            Messenger.Send(new WidowOperationMessage("Activity {615BF570-BBB1-4E98-A893-4721CBF7598E}"), MessageToken.WindowOpen);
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
        /// A zero delta does nothing. Any positive delta is one step in and any negative delta is
        /// one step out, regardless of its size.
        /// </summary>
        private void OnMouseZoom(MouseWheelEventArgs e)
        {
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
            // The bound is checked before stepping, so the scale can end slightly past it: from
            // 2.98 one step gives about 3.03, and further zoom-in is then ignored.
            if (Config.Window.ZoomScale >= 3.00D) return;
            Config.Window.ZoomScale += 0.05D;
        }

        private void ZoomOut()
        {
            // This follows the same pattern as ZoomIn: from 0.52 one step gives about 0.47, and
            // zoom-out then stops.
            if (Config.Window.ZoomScale <= 0.5) return;
            Config.Window.ZoomScale -= 0.05D;
        }

        private void ZoomReset()
        {
            Config.Window.ZoomScale = 1.0001;
        }

        private void OnWindowClose()
        {
            // Only a close request is sent through the messenger; nothing here closes the window
            // itself.
            Messenger.Send(new WidowOperationMessage("BandHeat {7BEB6B5D-EA17-420F-A712-070F062914C2}"), MessageToken.WindowClose);
        }

        public void OnWindowClosing()
        {
            // The logger is flushed first so buffered entries are written. Then all messenger
            // registrations of this instance are dropped so it stops receiving messages.
            Nlog.Factory.Flush();
            Messenger.UnregisterAll(this);
        }

        private void OnActivityHeatChanged(ActivityBandHeat heat)
        {
            Nlog.Warn($"{MethodName.Show()} : {heat}");
        }

        private void SetHeatColors(ActivityBandHeat heat)
        {
        }

        private void OnDefaults()
        {
            // The palette depends on ThemeHelper.IsUsingDark at the time of the call. All six
            // levels are replaced together, overwriting any colors the user set.
            if (ThemeHelper.IsUsingDark)
            {
                Config.Color.Level_0 = ColorDefaultsDark.Level0;
                Config.Color.Level_1 = ColorDefaultsDark.Level1;
                Config.Color.Level_2 = ColorDefaultsDark.Level2;
                Config.Color.Level_3 = ColorDefaultsDark.Level3;
                Config.Color.Level_4 = ColorDefaultsDark.Level4;
                Config.Color.Level_5 = ColorDefaultsDark.Level5;
            }
            else
            {
                Config.Color.Level_0 = ColorDefaultsLight.Level0;
                Config.Color.Level_1 = ColorDefaultsLight.Level1;
                Config.Color.Level_2 = ColorDefaultsLight.Level2;
                Config.Color.Level_3 = ColorDefaultsLight.Level3;
                Config.Color.Level_4 = ColorDefaultsLight.Level4;
                Config.Color.Level_5 = ColorDefaultsLight.Level5;
            }
        }
    }
}
