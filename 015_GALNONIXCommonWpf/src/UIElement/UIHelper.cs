using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALNONIX.Common.Wpf.UIElement;

/// <summary>
/// Provies a set of static (Shared in Visual Basic) methods for
/// working with elements in the visual tree.
/// </summary>
public static class UIHelper
{
	/// <summary>
	/// Searches the visual tree below the given element depth-first and
	/// returns the first child of the given type, or null if there is none.
	/// </summary>
	public static T GetChildOfType<T>(this DependencyObject depObj)
		where T : DependencyObject
	{
		// A null start yields null instead of throwing, so callers may chain this on optional
		// elements.
		if (depObj == null) return null;

		for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
		{
			var child = VisualTreeHelper.GetChild(depObj, i);

			// A direct match wins over its own descendants; otherwise the whole subtree under this
			// child is searched before the next sibling is tried.
			var result = (child as T) ?? GetChildOfType<T>(child);
			if (result != null) return result;
		}
		return null;
	}

	/// <summary>
	/// Allows retrieval of any parent object in the visual tree by looping through
	/// all the parent objects until it encounters one that is of the specified type
	/// or it reaches the top of the visual tree and returns nothing.
	/// </summary>
	/// <typeparam name="T">Expected type to find in the visual Tree</typeparam>
	/// <param name="child">Visual child to initiate search from</param>
	/// <returns>Parent object that matches the type specified from the 'child'</returns>
	public static T FindVisualParent<T>(DependencyObject child)
		where T : DependencyObject
	{
		// Starts at the parent, so the element itself is never returned even if it is of type T.
		var parent = VisualTreeHelper.GetParent(child);

		if (parent == null)
		{
			return null;
		}

		if (parent is T parentControl)
		{
			return parentControl;
		}
		else
		{
			// Recursion depth equals the distance to the match or to the root.
			return FindVisualParent<T>(parent);
		}
	}
}
