/*
 * View model behind an activity window that exposes its state to WPF bindings as dependency
 * properties and commands. Band and mode messages arrive through the shared weak-reference
 * messenger and update QRG and Status on the window's dispatcher. Commands toggle the settings
 * panel, send debounced filter messages, step the zoom scale within bounds and restore theme
 * colour defaults. Window close and config writes are requested by sending tokened messages, and
 * OnWindowClosing must run on shutdown to drop this instance's messenger registrations.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Common.Resources;
using GALNONIX.Core;
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Shared;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace JTAlertV2.Manager.Windows.Activity;

/// <summary>
/// Deriving from DependencyObject ties every property read and write to the thread that created the
/// instance, which is why message handlers marshal through Dispatcher.
/// </summary>
public class ActivityWindowExVM : DependencyObject, IVersionInfo
{
	private static readonly NLog.Logger Nlog = MyNLogger.LogManager(typeof(ActivityWindowExVM).FullName);

	private readonly FileVersionInfo fvi;

	/// <summary>
	/// Shared by every filter change, so each new call restarts the pending wait instead of queuing
	/// another send.
	/// </summary>
	private DebounceDispatcher debounceTimer = new DebounceDispatcher();

	public static readonly DependencyProperty SettingsVisibleProperty = DependencyProperty.Register("SettingsVisible", typeof(bool), typeof(ActivityWindowExVM), new FrameworkPropertyMetadata(false));

	public static readonly DependencyProperty WindowTitleProperty = DependencyProperty.Register("WindowTitle", typeof(string), typeof(ActivityWindowExVM), new FrameworkPropertyMetadata("Activity"));

	public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(string), typeof(ActivityWindowExVM), new FrameworkPropertyMetadata(string.Empty));

	/// <summary>
	/// Binds two-way by default, so a bound control can write a value back here without declaring
	/// Mode=TwoWay.
	/// </summary>
	public static readonly DependencyProperty QRGProperty = DependencyProperty.Register("QRG", typeof(string), typeof(ActivityWindowExVM), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

	public static readonly DependencyProperty ContFilterCollectionProperty = DependencyProperty.Register("ContFilterCollection", typeof(ObservableCollection<KeyValuePair<FilterContinent, string>>), typeof(ActivityWindowExVM), new PropertyMetadata(null));

	public static readonly DependencyProperty ContFilterSelectionChangedProperty = DependencyProperty.Register("ContFilterSelectionChanged", typeof(object), typeof(ActivityWindowExVM), new PropertyMetadata((object)null));

	public Action CloseAction { get; set; }

	private IMessenger Messenger { get; }

	public ActivityConfig Config { get; }

	public ActivityData Data { get; }

	public string ProductName => fvi.ProductName;

	/// <summary>
	/// Built from three version parts, e.g. major 2, minor 16, build 3 gives "2.16.3"; the private
	/// part is reported separately by Build.
	/// </summary>
	public string ProductVersion => $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";

	/// <summary>
	/// Pads the private part to four digits, e.g. 42 becomes "0042".
	/// </summary>
	public string Build => $"{fvi.FilePrivatePart:0000}";

	public string BuildType => Common.ArchitectureType();

	/// <summary>
	/// Latest band and mode from the messenger, both null until the first message; SetStatus
	/// combines them.
	/// </summary>
	private string band;

	private string mode;

	/// <summary>
	/// May be called off the UI thread, so QRG is set through a synchronous Dispatcher.Invoke
	/// before the band is stored and the status rebuilt.
	/// </summary>
	private void OnBandChanged(MvvmMessages.BandRecord rec)
	{
		Dispatcher.Invoke(delegate
		{
			QRG = rec.Band;
		});
		band = rec.Band;
		SetStatus();
	}

	private void OnModeChanged(MvvmMessages.ModeRecord rec)
	{
		mode = rec.Mode;
		SetStatus();
	}

	/// <summary>
	/// Null halves concatenate as empty and Trim removes the leftover space, e.g. band "20m" with
	/// no mode yields "20m", and neither yields "".
	/// </summary>
	private void SetStatus()
	{
		Dispatcher.Invoke(delegate
		{
			Status = (band + " " + mode).Trim();
		});
	}

	public ActivityWindowExVM(ActivityConfig config, ActivityData data, JTAppType jtAppType)
	{
		Config = config;
		Data = data;
		// The default messenger is process-wide, so registrations made below stay keyed to this
		// instance until OnWindowClosing unregisters them.
		Messenger = WeakReferenceMessenger.Default;
		Config.Window.Icon = IconHelper.WindowIcon(jtAppType);
		WindowCloseCommand = new RelayCommand(OnWindowClose);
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
		// Version properties read from the entry assembly's file, not from this class's assembly.
		fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
		// Each BandRecord or ModeRecord sent anywhere through the default messenger reaches these
		// handlers.
		Messenger.Register(this, delegate(object r, MvvmMessages.BandRecord m)
		{
			OnBandChanged(m);
		});
		Messenger.Register(this, delegate(object r, MvvmMessages.ModeRecord m)
		{
			OnModeChanged(m);
		});
	}

	/// <summary>
	/// F2 behaves exactly like the settings button, toggling the panel and writing config when it
	/// closes.
	/// </summary>
	private void OnKeyboardF2()
	{
		OnShowSettings();
	}

	public RelayCommand WindowCloseCommand { get; }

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

	private static ObservableCollection<KeyValuePair<FilterContinent, string>> NewContFilterCollection()
	{
		return new ObservableCollection<KeyValuePair<FilterContinent, string>>
		{
			new KeyValuePair<FilterContinent, string>(FilterContinent.ALL, "All Continents"),
			new KeyValuePair<FilterContinent, string>(FilterContinent.AF, "AF : Africa"),
			new KeyValuePair<FilterContinent, string>(FilterContinent.AN, "AN : Antarctica"),
			new KeyValuePair<FilterContinent, string>(FilterContinent.AS, "AS : Asia"),
			new KeyValuePair<FilterContinent, string>(FilterContinent.EU, "EU : Europe"),
			new KeyValuePair<FilterContinent, string>(FilterContinent.NA, "NA : North America"),
			new KeyValuePair<FilterContinent, string>(FilterContinent.OC, "OC : Oceania"),
			new KeyValuePair<FilterContinent, string>(FilterContinent.SA, "SA : South America")
		};
	}

	private void OnWindowClose()
	{
		// Closing is requested through a message with the WindowClose token; CloseAction is not
		// called here.
		Messenger.Send(new MvvmMessages.WidowOperationMessage("Activity {615BF570-BBB1-4E98-A893-4721CBF7598E}"), MessageToken.WindowClose);
	}

	/// <summary>
	/// Flushes pending log output, then unregisters so the shared messenger stops delivering band
	/// and mode messages to this instance.
	/// </summary>
	public void OnWindowClosing()
	{
		Nlog.Factory.Flush();
		Messenger.UnregisterAll(this);
	}

	/// <summary>
	/// The config-write message goes out only when the toggle hides the panel, so opening settings
	/// writes nothing and closing them saves.
	/// </summary>
	private void OnShowSettings()
	{
		SettingsVisible = !SettingsVisible;
		if (!SettingsVisible)
		{
			Messenger.Send(new MvvmMessages.WidowOperationMessage("Activity {615BF570-BBB1-4E98-A893-4721CBF7598E}"), MessageToken.ConfigWrite);
		}
	}

	/// <summary>
	/// Three changes inside one second send a single ActivityFilterMessage 1000 ms after the last
	/// change, at ApplicationIdle priority, carrying the Config values current when it fires.
	/// </summary>
	private void OnFilterChange()
	{
		debounceTimer.Debounce(1000, delegate
		{
			Messenger.Send(new MvvmMessages.ActivityFilterMessage(Config.ModeVisible, Config.ContinentFilter));
		}, null, DispatcherPriority.ApplicationIdle, null);
	}

	private void OnOpenHelp(object obj)
	{
		HelpLib.ShowHelpTopic(".\\Help\\JTAlertV2Help.chm", "T_Activity_Window.html");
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
	/// A zero delta changes nothing; any positive or negative delta moves one 0.05 step regardless
	/// of its size.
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
	/// The limit is tested before adding, so the scale can pass it by less than a step, e.g. 2.98
	/// becomes 3.03 and further zoom-in then stops.
	/// </summary>
	private void ZoomIn()
	{
		if (!(Config.Window.ZoomScale >= 3.0))
		{
			Config.Window.ZoomScale += 0.05;
		}
	}

	/// <summary>
	/// Same pre-check for the lower bound, e.g. 0.52 becomes 0.47 and further zoom-out then stops.
	/// </summary>
	private void ZoomOut()
	{
		if (!(Config.Window.ZoomScale <= 0.5))
		{
			Config.Window.ZoomScale -= 0.05;
		}
	}

	/// <summary>
	/// Sets 1.0001 rather than exactly 1.0, so later steps land on values such as 1.0501 and
	/// 0.9501.
	/// </summary>
	private void ZoomReset()
	{
		Config.Window.ZoomScale = 1.0001;
	}

	/// <summary>
	/// Picks the dark or light palette from the theme active at call time and overwrites grid lines
	/// plus foreground and background for seven modes, fifteen values in all; other Config fields
	/// are left unchanged.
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
