/*
 * Backs the spotters window by holding the shared config and spot list, sorting the list's default
 * view newest first, and exposing the commands the view binds to. These commands toggle dependency
 * properties, step Config.Window.ZoomScale within limits, reset colours, open help, or send
 * WidowOperationMessage values through the messenger with the ConfigWrite or WindowClose token.
 * Closing sends the close message, flushes logging and unregisters this object from the messenger.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using JTAlertV2.Manager.Windows.Spotters.Config;
using JTAlertV2.Manager.Windows.Spotters.Models;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Common.Resources;
using GALNONIX.Core;
using NLog;
using Common = GALNONIX.Common.Mixed.Common;

namespace JTAlertV2.Manager.Windows.Spotters
{
    /// <summary>
    /// As a DependencyObject, its view state lives in dependency properties, which must be read and
    /// written on the thread that created the object.
    /// </summary>
    public class SpottersWindowVM : DependencyObject, IVersionInfo
    {
        private static readonly Logger Nlog = MyNLogger.LogManager(typeof(SpottersWindowVM).FullName!);

        /// <summary>
        /// Version data of the entry assembly, read once in the constructor and used by the
        /// IVersionInfo properties.
        /// </summary>
        private readonly FileVersionInfo fvi;

        /// <summary>
        /// Starts false, so the settings panel is hidden until the first toggle.
        /// </summary>
        public static readonly DependencyProperty SettingsVisibleProperty =
            DependencyProperty.Register("SettingsVisible", typeof(bool), typeof(SpottersWindowVM),
                new FrameworkPropertyMetadata(false)
            );

        /// <summary>
        /// Null by default; the constructor fills it with the period choices.
        /// </summary>
        public static readonly DependencyProperty DataPeriodCollectionProperty =
            DependencyProperty.Register("DataPeriodCollection",
                typeof(ObservableCollection<KeyValuePair<int, string>>),
                typeof(SpottersWindowVM),
                new PropertyMetadata(null));

        public static readonly DependencyProperty PopupColumnsVisibleProperty =
            DependencyProperty.Register("PopupColumnsVisible", typeof(bool),
                typeof(SpottersWindowVM), new PropertyMetadata(false));

        public SpottersWindowVM(SpottersConfig config, IMessenger messenger, SpottersInfo spottersInfo)
        {
            Config = config;
            Messenger = messenger;
            SpottersInfo = spottersInfo;

            WindowCloseCommand = new RelayCommand<object>(OnWindowClose);
            WindowClosingCommand = new RelayCommand<object>(OnWindowClosing);
            ShowSettingsCommand = new RelayCommand(OnShowSettings);
            LayoutSaveCommand = new RelayCommand(OnLayoutSave);
            DefaultColorsCommand = new RelayCommand<object>(OnDefaultColors);
            OpenHelpCommand = new RelayCommand<object>(OnOpenHelp);
            MouseZoomCommand = new RelayCommand<MouseWheelEventArgs>(OnMouseZoom);
            KeyboardZoomInCommand = new RelayCommand(OnKeyboardZoomIn);
            KeyboardZoomOutCommand = new RelayCommand(OnKeyboardZoomOut);
            KeyboardZoomResetCommand = new RelayCommand(OnKeyboardZoomReset);
            KeyboardF2Command = new RelayCommand(OnKeyboardF2);
            ColumnHideCommand = new RelayCommand<object>(OnColumnHide);

            // GetDefaultView returns the one default view shared by every binding made straight to
            // this collection, so the newest-first sort applies to all of them. The property name
            // is a string and must match SpotterModel.SpotDateTime. Clearing first stops a second
            // construction over the same collection from stacking another sort.
            var dataView = CollectionViewSource.GetDefaultView(SpottersInfo.Spotters);
            dataView.SortDescriptions.Clear();
            dataView.SortDescriptions.Add(new SortDescription("SpotDateTime", ListSortDirection.Descending));

            DataPeriodCollection = NewDataPeriodCollection();

            fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()!.Location);
        }

        /// <summary>
        /// Each call flips the popup, so one command both opens and closes it.
        /// </summary>
        private void OnColumnHide(object obj)
        {
            PopupColumnsVisible = !PopupColumnsVisible;
        }

        /// <summary>
        /// Must be set by the owner before WindowCloseCommand runs, because OnWindowClose invokes
        /// it with no null check.
        /// </summary>
        public Action? CloseAction { get; set; }

        public SpottersConfig Config { get; }
        private IMessenger Messenger { get; }
        public SpottersInfo SpottersInfo { get; }

        #region Properties

        #region IVersionInfo

        public string ProductName => fvi.ProductName!;

        /// <summary>
        /// Shows three parts only, e.g. 2.16.3; the revision part is left out.
        /// </summary>
        public string ProductVersion => $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";

        public string BuildType => Common.ArchitectureType();

        /// <summary>
        /// Zero-padded to four digits, so a private part of 7 gives 0007.
        /// </summary>
        public string Build => $"{fvi.FilePrivatePart:0000}";

        #endregion IVersionInfo

        #region Dependency Properties

        public bool SettingsVisible
        {
            get => (bool)GetValue(SettingsVisibleProperty);
            set => SetValue(SettingsVisibleProperty, value);
        }

        public ObservableCollection<KeyValuePair<int, string>> DataPeriodCollection
        {
            get => (ObservableCollection<KeyValuePair<int, string>>)GetValue(DataPeriodCollectionProperty);
            set => SetValue(DataPeriodCollectionProperty, value);
        }

        public bool PopupColumnsVisible
        {
            get => (bool)GetValue(PopupColumnsVisibleProperty);
            set => SetValue(PopupColumnsVisibleProperty, value);
        }

        #endregion Dependency Properties

        #endregion Properties

        /// <summary>
        /// Keys are minutes and are matched against Config.Data.Period through
        /// SelectedValuePath. A period not in this list shows no selection.
        /// </summary>
        private static ObservableCollection<KeyValuePair<int, string>> NewDataPeriodCollection()
        {
            // Keys run 5, 10, 15, 20, 30, 45, 60; each label is written by hand and must stay in
            // step with its key.
            return new ObservableCollection<KeyValuePair<int, string>>(new List<KeyValuePair<int, string>>
            {
                new(5, "5 minutes"),
                new(10, "10 minutes"),
                new(15, "15 minutes"),
                new(20, "20 minutes"),
                new(30, "30 minutes"),
                new(45, "45 minutes"),
                new(60, "60 minutes"),
            });
        }

        #region Commands

        public RelayCommand<object> WindowCloseCommand { get; }
        public RelayCommand<object> WindowClosingCommand { get; }

        public RelayCommand ShowSettingsCommand { get; }

        public RelayCommand LayoutSaveCommand { get; }

        public RelayCommand<object> DefaultColorsCommand { get; }

        public RelayCommand<object> OpenHelpCommand { get; }

        public RelayCommand<object> ColumnHideCommand { get; }

        public RelayCommand<MouseWheelEventArgs> MouseZoomCommand { get; }

        public RelayCommand KeyboardZoomInCommand { get; }

        public RelayCommand KeyboardZoomOutCommand { get; }

        public RelayCommand KeyboardZoomResetCommand { get; }

        public RelayCommand KeyboardF2Command { get; }

        private void OnWindowClose(object obj)
        {
            CloseAction!.Invoke();
        }

        private void OnWindowClosing(object obj)
        {
            // Tells listeners on the WindowClose token that this window is going. The identifying
            // string is the same one used for the ConfigWrite messages below.
            Messenger.Send(new MvvmMessages.WidowOperationMessage("Spotters {A6889EB1-F0E7-45B3-A2B4-9E328D7F0670}"),
                MessageToken.WindowClose);

            // Flush writes out pending log entries before the window is gone. UnregisterAll then
            // removes this object's messenger registrations, so nothing is delivered to it after
            // closing.
            Nlog.Factory.Flush();
            Messenger.UnregisterAll(this);
        }

        private void OnShowSettings()
        {
            // The toggle runs first, so the check below sees the new state. Opening does nothing
            // more, while closing (true to false) sends ConfigWrite.
            SettingsVisible = !SettingsVisible;

            if (!SettingsVisible)
            {
                Messenger.Send(new MvvmMessages.WidowOperationMessage("Spotters {A6889EB1-F0E7-45B3-A2B4-9E328D7F0670}"),
                    MessageToken.ConfigWrite);
            }
        }

        private void OnLayoutSave()
        {
            // Unlike OnShowSettings, this always requests a write, whatever state the panel is in.
            Messenger.Send(new MvvmMessages.WidowOperationMessage("Spotters {A6889EB1-F0E7-45B3-A2B4-9E328D7F0670}"),
                MessageToken.ConfigWrite);
        }

        private void OnKeyboardZoomIn() => ZoomIn();
        private void OnKeyboardZoomOut() => ZoomOut();
        private void OnKeyboardZoomReset() => ZoomReset();

        private void OnOpenHelp(object obj)
        {
            // The command parameter is ignored, and the help file path is relative.
            HelpLib.ShowHelpTopic(@".\Help\JTAlertV2Help.chm",
                "T_Spotters_Window.html");
        }

        private void OnKeyboardF2()
        {
            // F2 shares the toggle path, so closing the panel with F2 also saves the config.
            OnShowSettings();
        }

        private void OnMouseZoom(MouseWheelEventArgs e)
        {

            // A delta of exactly zero changes nothing.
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
            // The limit is checked before stepping, so the scale can end up one step past it: 2.98
            // passes the check and becomes 3.03, after which zooming in stops.
            if (Config.Window.ZoomScale >= 3.0)
            {
                return;
            }

            Config.Window.ZoomScale += 0.05;
        }

        private void ZoomOut()
        {
            // The same pattern applies at the low end, where 0.52 becomes 0.47, below the 0.5
            // floor.
            if (Config.Window.ZoomScale <= 0.5)
            {
                return;
            }

            Config.Window.ZoomScale -= 0.05;
        }

        private void ZoomReset()
        {
            // Sets the scale directly rather than stepping; the next step from here goes to 1.0501
            // or 0.9501.
            Config.Window.ZoomScale = 1.0001;
        }

        private void OnDefaultColors(object obj)
        {
            // Resets the shared ColorState through its properties; the command parameter is
            // ignored.
            Config.Color.SetDefaults();
        }

        #endregion Commands
    }
}
