/*
 * Keeps an ItemsControl scrolled to its last item. It listens to the control's item collection and
 * scrolls the first ScrollViewer found in its visual tree whenever items are added or the
 * collection is reset.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using GALNONIX.Common.Wpf.UIElement;

namespace GALNONIX.Common.Wpf.Behaviors;

public class ScrollToEndBehavior : Behavior<ItemsControl>
{
	protected override void OnAttached()
	{
		((INotifyCollectionChanged)this.AssociatedObject.Items).CollectionChanged += this.OnCollectionChanged;
	}

	protected override void OnDetaching()
	{
		((INotifyCollectionChanged)this.AssociatedObject.Items).CollectionChanged -= this.OnCollectionChanged;
	}

	private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		var itemsControl = this.AssociatedObject;
		// Removes, replaces and moves are ignored. If no ScrollViewer exists yet, nothing happens.
		if (e.Action == NotifyCollectionChangedAction.Reset || e.Action == NotifyCollectionChangedAction.Add)
			itemsControl.GetChildOfType<ScrollViewer>()?.ScrollToEnd();
	}
}
