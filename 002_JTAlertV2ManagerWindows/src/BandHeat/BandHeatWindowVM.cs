/*
 * Backs the band heat window by exposing the injected BandHeatConfig and ActivityBandHeat to
 * bindings and turning keyboard, mouse-wheel and button input into changes of
 * Config.Window.ZoomScale and Config.Color. Window events go to the rest of the program as
 * messages on the injected IMessenger. Because config and messenger are passed in, other holders
 * of the same instances see these changes directly. The view must set CloseAction before
 * WindowCloseCommand can run. WindowClosingCommand removes this object's messenger registrations,
 * so it is not set up to be reused after its window closes.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Shared;
using GALNONIX.Common.Mixed.Interfaces;

namespace JTAlertV2.Manager.Windows.BandHeat
{
	public class BandHeatWindowVM : DependencyObject, IVersionInfo
	{
		#region Private Properties and Constructor

		private static readonly NLog.Logger Nlog = GALNONIX.Core.MyNLogger.LogManager(typeof(BandHeatWindowVM).FullName!);
		private readonly FileVersionInfo fvi;

		public BandHeatWindowVM(BandHeatConfig config, ActivityBandHeat heat, IMessenger messenger)
		{
			Config = config;
			Messenger = messenger;
			Heat = heat;

			// Version data comes from the entry assembly's file, so the properties below describe
			// the running executable, not the assembly that holds this class.
			fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);

			WindowCloseCommand = new RelayCommand<object>(OnWindowClose);
			WindowClosingCommand = new RelayCommand<object>(OnWindowClosing);
			ShowSettingsCommand  = new RelayCommand(OnShowSettings);
			DefaultsCommand   = new RelayCommand(OnDefaults);
			OpenHelpCommand   = new RelayCommand<object>(OnOpenHelp);
			MouseZoomCommand  = new RelayCommand<MouseWheelEventArgs>(OnMouseZoom);
			KeyboardZoomInCommand = new RelayCommand(OnKeyboardZoomIn);
			KeyboardZoomOutCommand   = new RelayCommand(OnKeyboardZoomOut);
			KeyboardZoomResetCommand = new RelayCommand(OnKeyboardZoomReset);
			KeyboardF2Command  = new RelayCommand(OnKeyboardF2);
			KeyboardF11Command = new RelayCommand(OnKeyboardF11);
		}

		#endregion

		#region View Model Properties

		/// <summary>
		/// Assigned by the view; OnWindowClose calls it with a null-forgiving operator, so it must
		/// be set before WindowCloseCommand fires or a NullReferenceException follows.
		/// </summary>
		public Action? CloseAction { get; set; }
		public ActivityBandHeat Heat { get; }
		public BandHeatConfig Config { get; }
		private IMessenger Messenger { get; }
		#endregion

		#region Dependency Properties

		/// <summary>
		/// A dependency property so the view can bind to it; it starts false, so the settings panel
		/// is hidden until first toggled.
		/// </summary>
		public static readonly DependencyProperty SettingsVisibleProperty =
			DependencyProperty.Register("SettingsVisible", typeof(bool), typeof(BandHeatWindowVM), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty ColorBand2200mProperty =
			DependencyProperty.Register("ColorBand2200m", typeof(string), typeof(BandHeatWindowVM), new PropertyMetadata(null));

		#endregion

		#region View Model Properties

		public string ProductName => fvi.ProductName;
		/// <summary>
		/// Only three parts are shown: major 1, minor 2 and build 3 give "1.2.3", and the private
		/// part is left out.
		/// </summary>
		public string ProductVersion => $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";
		/// <summary>
		/// The private part is padded to at least four digits: 7 gives "0007", while 12345 stays
		/// "12345".
		/// </summary>
		public string Build => $"{fvi.FilePrivatePart:0000}";
		public string BuildType => Common.ArchitectureType();
		public string Runtime => RuntimeInformation.FrameworkDescription;
		#endregion

		#region Commands

		public RelayCommand<object> WindowCloseCommand { get; }
		public RelayCommand<object> WindowClosingCommand { get; }
		public RelayCommand ShowSettingsCommand { get; }
		public RelayCommand SettingsClosedCommand { get; }
		public RelayCommand<MouseWheelEventArgs> MouseZoomCommand { get; }
		public RelayCommand DefaultsCommand { get; }
		public RelayCommand<object> OpenHelpCommand { get; }
		public RelayCommand KeyboardZoomInCommand { get; }
		public RelayCommand KeyboardZoomOutCommand { get; }
		public RelayCommand KeyboardZoomResetCommand { get; }
		public RelayCommand KeyboardF2Command { get; }
		public RelayCommand KeyboardF11Command { get; }

		private void OnOpenHelp(object obj)
		{
			GALNONIX.Common.Mixed.HelpLib.ShowHelpTopic($@".\Help\JTAlertV2Help.chm", $@"T_BandHeat_Window.html");
		}

		/// <summary>
		/// F2 shares the settings toggle, so it both opens the panel and, on the next press, closes
		/// and saves it.
		/// </summary>
		private void OnKeyboardF2()
		{
			OnShowSettings();
		}

		public bool SettingsVisible
		{
			get { return (bool)GetValue(SettingsVisibleProperty); }
			set { SetValue(SettingsVisibleProperty, value); }
		}

		/// <summary>
		/// Toggles the panel. A ConfigWrite message goes out only on the transition to hidden, so
		/// settings are written once when the user finishes editing, not when the panel opens.
		/// </summary>
		private void OnShowSettings()
		{
			SettingsVisible = !SettingsVisible;
			if (!SettingsVisible)
			{
				string senderToken = "BandHeat {7BEB6B5D-EA17-420F-A712-070F062914C2}";
				Messenger.Send(new WidowOperationMessage(senderToken), MessageToken.ConfigWrite);
			}
		}

		/// <summary>
		/// Asks whichever listener handles WindowOpen to open the window named by this token
		/// string; this view model does not open it itself.
		/// </summary>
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
		/// Each wheel event moves one 0.05 step whatever the size of Delta, and a Delta of zero
		/// changes nothing.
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
		/// The limit is checked before adding, so the scale can pass 3 by one step: 2.98 becomes
		/// 3.03, after which further zoom-in is refused.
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
		/// As with ZoomIn, the floor is checked first: 0.52 drops to 0.47, then no further.
		/// </summary>
		private void ZoomOut()
		{
			if (Config.Window.ZoomScale <= 0.5)
			{
				return;
			}

			Config.Window.ZoomScale -= 0.05;
		}

		private void ZoomReset()
		{
			// Sets the fixed scale shown; later zoom steps move from this value in 0.05
			// increments.
			Config.Window.ZoomScale = 1.0001;
		}

		private void OnWindowClose(object obj)
		{
			CloseAction!.Invoke();
		}

		/// <summary>
		/// The WindowClose message is sent before UnregisterAll, and the log is flushed before the
		/// window goes away so pending entries are not lost.
		/// </summary>
		private void OnWindowClosing(object? obj)
		{
			string senderToken = "BandHeat {7BEB6B5D-EA17-420F-A712-070F062914C2}";
			Messenger.Send(new WidowOperationMessage(senderToken), MessageToken.WindowClose);
			Nlog.Factory.Flush();
			Messenger.UnregisterAll(this);
		}

		private void OnActivityHeatChanged(ActivityBandHeat heat)
		{
			Nlog.Warn($"{GALNONIX.Core.MethodName.Show("OnActivityHeatChanged")} : {heat}");
		}

		private void SetHeatColors(ActivityBandHeat heat)
		{

		}

		/// <summary>
		/// Chooses the dark or light palette from the current theme and overwrites all six level
		/// colors, discarding any user choices.
		/// </summary>
		private void OnDefaults()
		{
			if (GALNONIX.Common.Resources.ThemeHelper.IsUsingDark)
			{
				Config.Color.Level_0 = Models.ColorDefaultsDark.Level0;
				Config.Color.Level_1 = Models.ColorDefaultsDark.Level1;
				Config.Color.Level_2 = Models.ColorDefaultsDark.Level2;
				Config.Color.Level_3 = Models.ColorDefaultsDark.Level3;
				Config.Color.Level_4 = Models.ColorDefaultsDark.Level4;
				Config.Color.Level_5 = Models.ColorDefaultsDark.Level5;
			}
			else
			{
				Config.Color.Level_0 = Models.ColorDefaultsLight.Level0;
				Config.Color.Level_1 = Models.ColorDefaultsLight.Level1;
				Config.Color.Level_2 = Models.ColorDefaultsLight.Level2;
				Config.Color.Level_3 = Models.ColorDefaultsLight.Level3;
				Config.Color.Level_4 = Models.ColorDefaultsLight.Level4;
				Config.Color.Level_5 = Models.ColorDefaultsLight.Level5;
			}
		}
		#endregion
	}

}
