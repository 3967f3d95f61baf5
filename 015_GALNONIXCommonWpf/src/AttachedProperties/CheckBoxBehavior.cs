/*
 * Keeps the plus and minus keys from reaching a CheckBox while the attached IgnorePlusMinus flag
 * is true, by marking them handled in the tunnelling PreviewKeyDown stage. The flag is inherited,
 * so it can be set on a container.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALNONIX.Common.Wpf.AttachedProperties;

public static class CheckBoxBehavior
{
	private const string Name = "IgnorePlusMinus";

	public static readonly DependencyProperty IgnorePlusMinusProperty = DependencyProperty.RegisterAttached(Name, typeof(bool), typeof(CheckBoxBehavior),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, OnIgnorePlusMinusChanged));

	public static void SetIgnorePlusMinus(DependencyObject element, bool value)
	{
		element.SetValue(IgnorePlusMinusProperty, value);
	}

	public static bool GetIgnorePlusMinus(DependencyObject element)
	{
		return (bool)element.GetValue(IgnorePlusMinusProperty);
	}

	private static void OnIgnorePlusMinusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is CheckBox checkBox)
		{
			// The callback runs only when the value actually changes, so the handler is added once
			// and is removed when the flag turns false.
			if ((bool)e.NewValue)
				checkBox.PreviewKeyDown += CheckBox_PreviewKeyDown;
			else
				checkBox.PreviewKeyDown -= CheckBox_PreviewKeyDown;
		}
	}

	private static void CheckBox_PreviewKeyDown(object sender, KeyEventArgs e)
	{
		if (e.Key == Key.Add || e.Key == Key.Subtract || e.Key == Key.OemPlus || e.Key == Key.OemMinus)
		{
			e.Handled = true;
		}
	}
}
