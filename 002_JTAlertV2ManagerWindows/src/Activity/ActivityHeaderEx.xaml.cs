/*
 * Declares a user control that shows one activity header from bindable title, colours, mode
 * visibility and band data, plus a multi-value converter that builds its title text. The converter
 * appends the mode only when not live, then any non-blank filters and test indicator, each joined
 * with " : ".
 */
using GALNONIX.Common.Wpf;
using JTAlertV2.Shared;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace JTAlertV2.Manager.Windows.Activity
{
	public partial class ActivityHeaderEx : UserControl
	{
		/// <summary>
		/// Registered with AffectsMeasure, like the other properties here, so changing the value
		/// triggers a new measure pass.
		/// </summary>
		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register("Title", 
				typeof(string), 
				typeof(ActivityHeaderEx),
				new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));

		/// <summary>
		/// The default is one instance created at registration, so every control that never sets
		/// its own value shares that same object.
		/// </summary>
		public static readonly DependencyProperty ColorProperty =
			DependencyProperty.Register("Color",
				typeof(ColorsState),
				typeof(ActivityHeaderEx),
				new FrameworkPropertyMetadata(new ColorsState(), FrameworkPropertyMetadataOptions.AffectsMeasure));

		public static readonly DependencyProperty ModeVisibleProperty =
			DependencyProperty.Register("ModeVisible",
				typeof(ActivityModesState),
				typeof(ActivityHeaderEx),
				new FrameworkPropertyMetadata(new ActivityModesState(), FrameworkPropertyMetadataOptions.AffectsMeasure));

		public static readonly DependencyProperty DataProperty =
			DependencyProperty.Register("Data",
				typeof(ActivityBandData),
				typeof(ActivityHeaderEx),
				new FrameworkPropertyMetadata(new ActivityBandData(), FrameworkPropertyMetadataOptions.AffectsMeasure));

		public ActivityHeaderEx()
		{
			InitializeComponent();
		}

		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		public ColorsState Color
		{
			get { return (ColorsState)GetValue(ColorProperty); }
			set { SetValue(ColorProperty, value); }
		}

		public ActivityModesState ModeVisible
		{
			get { return (ActivityModesState)GetValue(ModeVisibleProperty); }
			set { SetValue(ModeVisibleProperty, value); }
		}

		public ActivityBandData Data
		{
			get { return (ActivityBandData)GetValue(DataProperty); }
			set { SetValue(DataProperty, value); }
		}
	}

	public class ActivityToTitleConverter : IMultiValueConverter
	{
		/// <summary>
		/// Expects at least five values: title, live flag, mode, filters and test indicator. Only
		/// the first is checked for UnsetValue. A non-bool second value throws on the cast, and a
		/// null in slots 2 to 4 throws on ToString. Example: "Activity", false, "FT8", "", "" gives
		/// "Activity : FT8".
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (values == null) return Binding.DoNothing;
			if (values.Length < 5) return Binding.DoNothing;
			if (values[0] == DependencyProperty.UnsetValue) return Binding.DoNothing;

			string title = values[0].ToString();
			bool live = (bool)values[1];
			string mode = values[2].ToString();
			string filters = values[3].ToString();
			string testIndicator = values[4].ToString();

			if (live == false) title += " : " + mode;
			
			if(!string.IsNullOrWhiteSpace(filters)) title += " : " + filters;
			if (!string.IsNullOrWhiteSpace(testIndicator)) title += " : " + testIndicator;

			return title;
		}

		/// <summary>
		/// The binding is one-way only, so converting back is refused.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
		
}
