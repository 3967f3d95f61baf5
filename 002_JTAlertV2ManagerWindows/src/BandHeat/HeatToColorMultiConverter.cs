/*
 * Picks a brush for a heat value by comparing it with fixed thresholds and reading the matching
 * color string from a HeatLevelColors object. It expects two bound values, the heat as a boxed int
 * and the colors object, and returns Binding.DoNothing while either is missing. The conversion is
 * one-way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using JTAlertV2.Manager.Windows.BandHeat.Models;

namespace JTAlertV2.Manager.Windows.BandHeat
{
	public class HeatToColorMultiConverter : IMultiValueConverter
	{
		public object Convert(object?[]? values, Type targetType, object? parameter, CultureInfo culture)
		{
			if (values == null) { return Binding.DoNothing; }
			if (values.Length <2 ) { return Binding.DoNothing; }
			if (values[0] == DependencyProperty.UnsetValue) { return Binding.DoNothing; }
			int heat = (int)values[0]!;

			if (!(values[1] is HeatLevelColors colors)) { return Binding.DoNothing; }

			if (colors.Lvl0 == null) { return Binding.DoNothing; }

			// Thresholds are tested from the top down, so the first match wins: 150 fails 500 and
			// 200 but meets 100, giving Lvl3; 0 or any negative falls through to Lvl0.
			if (heat >= 500) { return new BrushConverter().ConvertFromString(colors.Lvl5); }
			if (heat >= 200) { return new BrushConverter().ConvertFromString(colors.Lvl4); }
			if (heat >= 100) { return new BrushConverter().ConvertFromString(colors.Lvl3); }
			if (heat >=	 50) { return new BrushConverter().ConvertFromString(colors.Lvl2); }
			if (heat >=	  1) { return new BrushConverter().ConvertFromString(colors.Lvl1); }

			return new BrushConverter().ConvertFromString(colors.Lvl0);
		}



		public object[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
