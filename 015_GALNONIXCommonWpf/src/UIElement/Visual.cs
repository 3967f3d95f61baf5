/*
 * Provides an extension method that gives a UI element's position within its direct visual parent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALNONIX.Common.Wpf.UIElement;

public static class Visual
{
	public static Point RelativeLocation(this System.Windows.UIElement control)
	{
		var parentVisual = VisualTreeHelper.GetParent(control) as System.Windows.UIElement;
		// Translating the origin point yields the element's top-left corner in the parent's
		// coordinates.
		var p2 = control.TranslatePoint(new Point(), parentVisual);
		return new Point(p2.X, p2.Y);
	}
}
