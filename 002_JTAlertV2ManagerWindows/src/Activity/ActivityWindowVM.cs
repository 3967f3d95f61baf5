/*
 * Serves as the view model for the Activity window, exposing window state (title, status line,
 * current band text, settings-panel visibility and continent choices) as dependency properties for
 * WPF binding. The constructor wires each command to a private handler and subscribes to band and
 * mode messages on the shared default messenger. Those messages update the cached band and mode,
 * which are joined into Status on the UI dispatcher. Filter, settings, zoom and colour-default
 * commands act on the ActivityConfig and publish messages so other parts of the program can react.
 * Closing sends a window-close message, flushes logging and drops every messenger subscription.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using GALNONIX.Common;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Common.Resources;
using GALNONIX.Core;

using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Shared;

using NLog;

#endregion Using Directives

using Message = CommunityToolkit.Mvvm.Messaging.IMessenger;

namespace JTAlertV2.Manager.Windows.Activity
{
    public class ActivityWindowVM : DependencyObject, IVersionInfo
    {
        /// <summary>
        /// One instance lives for the whole view model, so each filter change goes through the same
        /// debouncer and repeated changes within the interval collapse into a single send.
        /// </summary>
        DebounceDispatcher debounceTimer = new DebounceDispatcher();

        public static readonly DependencyProperty SettingsVisibleProperty =
        DependencyProperty.Register("SettingsVisible", typeof(bool), typeof(ActivityWindowVM), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty WindowTitleProperty =
        DependencyProperty.Register("WindowTitle", typeof(string), typeof(ActivityWindowVM), new FrameworkPropertyMetadata("Activity"));

        public static readonly DependencyProperty StatusProperty =
        DependencyProperty.Register("Status", typeof(string), typeof(ActivityWindowVM), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Binds two-way by default, so a bound editable control can write back into QRG without
        /// the binding asking for it.
        /// </summary>
        public static readonly DependencyProperty QRGProperty =
        DependencyProperty.Register("QRG", typeof(string), typeof(ActivityWindowVM), new FrameworkPropertyMetadata(default, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));


        public static readonly DependencyProperty ContFilterCollectionProperty = DependencyProperty.Register(
           "ContFilterCollection", typeof(ObservableCollection<KeyValuePair<FilterContinent, string>>), typeof(ActivityWindowVM), new PropertyMetadata(null));

        public static readonly DependencyProperty ContFilterSelectionChangedProperty =
          DependencyProperty.Register("ContFilterSelectionChanged", typeof(object), typeof(ActivityWindowVM), new PropertyMetadata(null));


        /// <summary>
        /// Logger shared by all instances; it is flushed when the window closes so pending entries
        /// are written out.
        /// </summary>
        private static readonly Logger Nlog = MyNLogger.LogManager(typeof(ActivityWindowVM).FullName);

        /// <summary>
        /// Version data read once from the entry assembly's file when the view model is built; the
        /// version properties below format it on each read.
        /// </summary>
        private readonly FileVersionInfo fvi;
        /// <summary>
        /// Last band and mode received through the messenger, kept so either message can rebuild
        /// the full status text.
        /// </summary>
        private string band;
        private string mode;

        /// <summary>
        /// Commands must exist before the view binds to them, and the continent list and version
        /// data are ready before the message subscriptions can fire.
        /// </summary>
        public ActivityWindowVM(ActivityConfig config, ActivityData data, Message messenger)
        {
            Config = config;
            Data = data;
            Messenger = WeakReferenceMessenger.Default;

            WindowCloseCommand = new RelayCommand<object>(OnWindowClose);
            WindowClosingCommand = new RelayCommand<object>(OnWindowClosing);
            ShowSettingsCommand = new RelayCommand(OnShowSettings);
            FilterChangeCommand = new RelayCommand(OnFilterChange);
            DefaultsCommand = new RelayCommand(OnDefaults);
            OpenHelpCommand = new RelayCommand<object>(OnOpenHelp);

            MouseZoomCommand = new RelayCommand<MouseWheelEventArgs>(OnMouseZoom);
            KeyboardZoomInCommand = new RelayCommand(OnKeyboardZoomIn);
            KeyboardZoomOutCommand = new RelayCommand(OnKeyboardZoomOut);
            KeyboardZoomResetCommand = new RelayCommand(OnKeyboardZoomReset);
            KeyboardF2Command = new RelayCommand(OnKeyboardF2);

            ContFilterCollection = NewContFilterCollection();

            fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);

            // Registration uses this view model as recipient, so the handlers stay active until
            // UnregisterAll runs in OnWindowClosing.
            Messenger.Register<BandRecord>(this, (r, m) =>
            {
                OnBandChanged(m);
            });

            Messenger.Register<ModeRecord>(this, (r, m) =>
            {
                OnModeChanged(m);
            });

        }

        public Action CloseAction { get; set; }
        private Message Messenger { get; }
        public ActivityConfig Config { get; }
        public ActivityData Data { get; }
        public string ProductName
        {
            get
            {
                return fvi.ProductName;
            }
        }

        public string ProductVersion
        {
            get
            {
                // Major, minor and build parts joined with dots, e.g. 2, 16, 5 gives "2.16.5"; the
                // revision part is not shown here.
                return $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";
            }
        }

        public string Build
        {
            get
            {
                // Pads the private part to at least four digits: 7 becomes "0007", while 12345
                // stays "12345".
                return $"{fvi.FilePrivatePart:0000}";
            }
        }

        public string BuildType
        {
            get
            {
                return Common.ArchitectureType();
            }
        }

        public string Runtime
        {
            get
            {
                return System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription;
            }
        }

        /// <summary>
        /// Message handlers may run off the UI thread, so the QRG dependency property is set
        /// through Dispatcher.Invoke, which blocks until the UI thread has applied it.
        /// </summary>
        private void OnBandChanged(BandRecord rec)
        {
            Dispatcher.Invoke(() =>
            {
                QRG = rec.Band;
            });

            // The band is cached after QRG is set, then the status line is rebuilt from the new
            // band and the last known mode.
            band = rec.Band;
            SetStatus();

        }

        /// <summary>
        /// A mode change only affects the status line; QRG is left as it was.
        /// </summary>
        private void OnModeChanged(ModeRecord rec)
        {
            mode = rec.Mode;
            SetStatus();
        }

        /// <summary>
        /// Joins band and mode and trims, so a missing part leaves no stray space: band "20m" with
        /// no mode yet gives "20m", and neither gives an empty string. Runs on the dispatcher
        /// because Status is a dependency property owned by the UI thread.
        /// </summary>
        private void SetStatus()
        {
            Dispatcher.Invoke(() =>
            {
                Status = (band + " " + mode).Trim();
            });
        }

        /// <summary>
        /// F2 gives the same toggle as the settings command.
        /// </summary>
        private void OnKeyboardF2()
        {
            OnShowSettings();
        }

        public RelayCommand<object> WindowCloseCommand { get; }
        public RelayCommand<object> WindowClosingCommand { get; }
        public RelayCommand ShowSettingsCommand { get; }
        public RelayCommand LayoutSaveCommand { get; }
        public RelayCommand FilterChangeCommand { get; }
        public RelayCommand DefaultsCommand { get; }
        public RelayCommand<object> OpenHelpCommand { get; }
        public RelayCommand<MouseWheelEventArgs> MouseZoomCommand { get; }
        public RelayCommand KeyboardZoomInCommand { get; }
        public RelayCommand KeyboardZoomOutCommand { get; }
        public RelayCommand KeyboardZoomResetCommand { get; }
        public RelayCommand KeyboardF2Command { get; }
        public RelayCommand KeyboardF12Command { get; }

        public bool SettingsVisible
        {
            get
            {
                return (bool)GetValue(SettingsVisibleProperty);
            }

            set
            {
                SetValue(SettingsVisibleProperty, value);
            }
        }

        public string WindowTitle
        {
            get
            {
                return (string)GetValue(WindowTitleProperty);
            }

            set
            {
                SetValue(WindowTitleProperty, value);
            }
        }

        public string Status
        {
            get
            {
                return (string)GetValue(StatusProperty);
            }

            set
            {
                SetValue(StatusProperty, value);
            }
        }

        public string QRG
        {
            get
            {
                return (string)GetValue(QRGProperty);
            }

            set
            {
                SetValue(QRGProperty, value);
            }
        }

        public ObservableCollection<KeyValuePair<FilterContinent, string>> ContFilterCollection
        {
            get
            {
                return (ObservableCollection<KeyValuePair<FilterContinent, string>>)GetValue(ContFilterCollectionProperty);
            }

            set
            {
                SetValue(ContFilterCollectionProperty, value);
            }
        }

        /// <summary>
        /// Builds a new collection for each view model, so instances never share one list; ALL
        /// comes first, followed by the seven continents, each paired with its display text.
        /// </summary>
        private static ObservableCollection<KeyValuePair<FilterContinent, string>> NewContFilterCollection()
        {
            return new ObservableCollection<KeyValuePair<FilterContinent, string>>
            {
                new KeyValuePair<FilterContinent, string>(FilterContinent.ALL,"All Continents"),
                new KeyValuePair<FilterContinent, string>(FilterContinent.AF,"AF : Africa"),
                new KeyValuePair<FilterContinent, string>(FilterContinent.AN,"AN : Antarctica"),
                new KeyValuePair<FilterContinent, string>(FilterContinent.AS,"AS : Asia"),
                new KeyValuePair<FilterContinent, string>(FilterContinent.EU,"EU : Europe"),
                new KeyValuePair<FilterContinent, string>(FilterContinent.NA,"NA : North America"),
                new KeyValuePair<FilterContinent, string>(FilterContinent.OC,"OC : Oceania"),
                new KeyValuePair<FilterContinent, string>(FilterContinent.SA,"SA : South America"),
            };
        }

        /// <summary>
        /// CloseAction has to be assigned by the owning window before this command runs, since it
        /// is invoked without a null check.
        /// </summary>
        private void OnWindowClose(object obj)
        {
            CloseAction.Invoke();
        }

        public void OnWindowLoaded()
        {

        }

        /// <summary>
        /// Tells listeners this window is closing, using the same identifier string as the settings
        /// write, then flushes the log. Unregistering last stops further band and mode messages
        /// from reaching a closed window.
        /// </summary>
        public void OnWindowClosing(object obj)
        {
            Messenger.Send(new WidowOperationMessage("Activity {615BF570-BBB1-4E98-A893-4721CBF7598E}"), MessageToken.WindowClose);

            Nlog.Factory.Flush();
            Messenger.UnregisterAll(this);
        }

        /// <summary>
        /// Toggles the settings panel; only the change from visible to hidden asks for the
        /// configuration to be written, so opening the panel saves nothing.
        /// </summary>
        private void OnShowSettings()
        {
            SettingsVisible = !SettingsVisible;

            if (!SettingsVisible)
            {
                Messenger.Send(new WidowOperationMessage("Activity {615BF570-BBB1-4E98-A893-4721CBF7598E}"), MessageToken.ConfigWrite);
            }
        }

        /// <summary>
        /// Each call restarts the debounce, and only the last call in a burst sends its message.
        /// The message reads ModeVisible and ContinentFilter when it fires, so it carries the
        /// newest filter values rather than those present at the first change.
        /// </summary>
        private void OnFilterChange()
        {
            debounceTimer.Debounce(interval: 1000, (p) =>
            {
                Messenger.Send(new ActivityFilterMessage(Config.ModeVisible, Config.ContinentFilter));
            });
        }

        private void OnOpenHelp(object obj)
        {
            HelpLib.ShowHelpTopic(@".\Help\JTAlertV2Help.chm", "T_Activity_Window.html");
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
        /// Wheel up zooms in, wheel down zooms out; a zero delta does nothing.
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

        /// <summary>
        /// The limit is checked before the step, so the scale can go slightly past 3: at 2.99 it
        /// moves to 3.04, and the next call is blocked. Repeated 0.05 steps add floating-point
        /// error, so values are not exact multiples.
        /// </summary>
        private void ZoomIn()
        {
            if (Config.Window.ZoomScale >= 3)
            {
                return;
            }

            Config.Window.ZoomScale += 0.05;
        }

        /// <summary>
        /// Same pattern at the lower limit: from 0.52 one step gives 0.47, and further calls are
        /// then refused.
        /// </summary>
        private void ZoomOut()
        {
            if (Config.Window.ZoomScale <= .5)
            {
                return;
            }

            Config.Window.ZoomScale -= 0.05;
        }

        private void ZoomReset()
        {
            Config.Window.ZoomScale = 1.0001;
        }

        /// <summary>
        /// Chooses the dark or light palette from the current theme and resets the grid-line colour
        /// plus the foreground and background for each of the seven modes listed. No other
        /// configuration values are changed here.
        /// </summary>
        private void OnDefaults()
        {
            if (ThemeHelper.IsUsingDark)
            {
                Config.Color.GridLines = ColorDefaultsDark.ActivityGridLines;

                Config.Color.JT9Foreground = ColorDefaultsDark.ActivityModeJT9Foreground;
                Config.Color.JT9Background = ColorDefaultsDark.ActivityModeJT9Background;

                Config.Color.JT65Foreground = ColorDefaultsDark.ActivityModeJT65Foreground;
                Config.Color.JT65Background = ColorDefaultsDark.ActivityModeJT65Background;

                Config.Color.FT2Foreground = ColorDefaultsDark.ActivityModeFT2Foreground;
                Config.Color.FT2Background = ColorDefaultsDark.ActivityModeFT2Background;

                Config.Color.FT4Foreground = ColorDefaultsDark.ActivityModeFT4Foreground;
                Config.Color.FT4Background = ColorDefaultsDark.ActivityModeFT4Background;

                Config.Color.FT8Foreground = ColorDefaultsDark.ActivityModeFT8Foreground;
                Config.Color.FT8Background = ColorDefaultsDark.ActivityModeFT8Background;

                Config.Color.FST4Foreground = ColorDefaultsDark.ActivityModeFST4Foreground;
                Config.Color.FST4Background = ColorDefaultsDark.ActivityModeFST4Background;

                Config.Color.Q65Foreground = ColorDefaultsDark.ActivityModeQ65Foreground;
                Config.Color.Q65Background = ColorDefaultsDark.ActivityModeQ65Background;
            }
            else
            {
                // The light palette assigns exactly the same set of colours as the dark branch, so
                // a colour added to one branch also has to be added to the other.
                Config.Color.GridLines = ColorDefaultsLight.ActivityGridLines;

                Config.Color.JT9Foreground = ColorDefaultsLight.ActivityModeJT9Foreground;
                Config.Color.JT9Background = ColorDefaultsLight.ActivityModeJT9Background;

                Config.Color.JT65Foreground = ColorDefaultsLight.ActivityModeJT65Foreground;
                Config.Color.JT65Background = ColorDefaultsLight.ActivityModeJT65Background;

                Config.Color.FT2Foreground = ColorDefaultsLight.ActivityModeFT2Foreground;
                Config.Color.FT2Background = ColorDefaultsLight.ActivityModeFT2Background;

                Config.Color.FT4Foreground = ColorDefaultsLight.ActivityModeFT4Foreground;
                Config.Color.FT4Background = ColorDefaultsLight.ActivityModeFT4Background;

                Config.Color.FT8Foreground = ColorDefaultsLight.ActivityModeFT8Foreground;
                Config.Color.FT8Background = ColorDefaultsLight.ActivityModeFT8Background;

                Config.Color.FST4Foreground = ColorDefaultsLight.ActivityModeFST4Foreground;
                Config.Color.FST4Background = ColorDefaultsLight.ActivityModeFST4Background;

                Config.Color.Q65Foreground = ColorDefaultsLight.ActivityModeQ65Foreground;
                Config.Color.Q65Background = ColorDefaultsLight.ActivityModeQ65Background;
            }


        }
    }
}
