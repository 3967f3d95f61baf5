/*
 * Holds the Activity view's colour strings: grid lines plus a foreground and background pair for
 * each of FT8, FT4, FT2, JT65, JT9, FST4 and Q65. Every field is an ObservableProperty, so the
 * toolkit's source generator creates a public property that raises change notifications, and every
 * field starts at the light-theme default.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Activity;

public partial class ColorsState : ColorsStateBase
{
	/// <summary>
	/// The generated property drops the underscore and capitalises the first letter, for example
	/// _gridLines becomes GridLines and _fT8Foreground becomes FT8Foreground.
	/// </summary>
	[ObservableProperty] private string _gridLines = ColorDefaultsLight.ActivityGridLines;
	[ObservableProperty] private string _fT8Foreground = ColorDefaultsLight.ActivityModeFT8Foreground;
	[ObservableProperty] private string _fT8Background = ColorDefaultsLight.ActivityModeFT8Background;
	[ObservableProperty] private string _fT4Foreground = ColorDefaultsLight.ActivityModeFT4Foreground;
	[ObservableProperty] private string _fT4Background = ColorDefaultsLight.ActivityModeFT4Background;
	[ObservableProperty] private string _fT2Foreground = ColorDefaultsLight.ActivityModeFT2Foreground;
	[ObservableProperty] private string _fT2Background = ColorDefaultsLight.ActivityModeFT2Background;
	[ObservableProperty] private string _jT65Foreground = ColorDefaultsLight.ActivityModeJT65Foreground;
	[ObservableProperty] private string _jT65Background = ColorDefaultsLight.ActivityModeJT65Background;
	[ObservableProperty] private string _jT9Foreground = ColorDefaultsLight.ActivityModeJT9Foreground;
	[ObservableProperty] private string _jT9Background = ColorDefaultsLight.ActivityModeJT9Background;
	[ObservableProperty] private string _fST4Foreground = ColorDefaultsLight.ActivityModeFST4Foreground;
	[ObservableProperty] private string _fST4Background = ColorDefaultsLight.ActivityModeFST4Background;
	[ObservableProperty] private string _q65Foreground = ColorDefaultsLight.ActivityModeQ65Foreground;
	[ObservableProperty] private string _q65Background = ColorDefaultsLight.ActivityModeQ65Background;
}
