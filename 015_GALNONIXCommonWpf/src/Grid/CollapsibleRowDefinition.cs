/*
 * A grid row whose Height follows IsExpanded, taking ExpandedHeight when true and CollapsedHeight
 * when false. Any height change made while the row is expanded is kept as ExpandedHeight.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALNONIX.Common.Wpf.Grid;

public class CollapsibleRowDefinition : RowDefinition
{
	/// <summary>
	/// The real state lives in the _isExpanded field, and this property only mirrors it. Its
	/// callback routes outside changes through the setter.
	/// </summary>
	public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(CollapsibleRowDefinition),
		new FrameworkPropertyMetadata(false, (s, e) =>
		{
			((CollapsibleRowDefinition)s).IsExpanded = (bool)e.NewValue;
		}));

	public static readonly DependencyProperty CollapsedHeightProperty = DependencyProperty.Register("CollapsedHeight", typeof(GridLength), typeof(CollapsibleRowDefinition),
		new PropertyMetadata(new GridLength(1, GridUnitType.Auto), (s, e) =>
		{
			var row = (CollapsibleRowDefinition)s;
			if (!row.IsExpanded)
			{
				row.Height = (GridLength)e.NewValue;
			}
		}));

	/// <summary>
	/// ExpandedHeight has no change callback. Setting it while the row is expanded leaves Height
	/// unchanged until the row is collapsed and expanded again.
	/// </summary>
	public static readonly DependencyProperty ExpandedHeightProperty = DependencyProperty.Register("ExpandedHeight", typeof(GridLength), typeof(CollapsibleRowDefinition),
		new PropertyMetadata(new GridLength(1, GridUnitType.Auto)));

	private bool _isExpanded;

	public GridLength CollapsedHeight
	{
		get { return (GridLength)GetValue(CollapsedHeightProperty); }
		set { SetValue(CollapsedHeightProperty, value); }
	}

	public GridLength ExpandedHeight
	{
		get { return (GridLength)GetValue(ExpandedHeightProperty); }
		set { SetValue(ExpandedHeightProperty, value); }
	}

	public bool IsExpanded
	{
		get { return this._isExpanded; }
		set
		{
			if (this._isExpanded == value)
                return;
			this._isExpanded = value;
			SetCurrentValue(IsExpandedProperty, value);
			this.Height = this._isExpanded ? this.ExpandedHeight : this.CollapsedHeight;
		}
	}

	public CollapsibleRowDefinition()
	{
	}

	protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
	{
		base.OnPropertyChanged(e);
		if (e.Property == HeightProperty)
		{
			// Example: a row expanded at 150 pixels and then resized to 220 records 220.
			// Collapsing to Auto and expanding again restores 220.
			if (IsExpanded)
			{
				ExpandedHeight = Height;
			}
		}
	}
}
