/*
 * A grid column that switches its Width between ExpandedWidth and CollapsedWidth as IsExpanded
 * changes. Width changes made while it is expanded are remembered as the new ExpandedWidth.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALNONIX.Common.Wpf.Grid;

public class CollapsibleColumnDefinition : ColumnDefinition
{
	/// <summary>
	/// The callback sends binding or style values through the CLR setter. That setter ignores
	/// values equal to its field, so its own SetCurrentValue call does not loop.
	/// </summary>
	public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(CollapsibleColumnDefinition),
		new FrameworkPropertyMetadata(false, (s, e) =>
		{
			((CollapsibleColumnDefinition)s).IsExpanded = (bool)e.NewValue;
		}));

	public static readonly DependencyProperty CollapsedWidthProperty = DependencyProperty.Register("CollapsedWidth", typeof(GridLength), typeof(CollapsibleColumnDefinition),
		new PropertyMetadata(new GridLength(1, GridUnitType.Auto), (s, e) =>
		{
			var column = (CollapsibleColumnDefinition)s;
			// While the column is expanded, a new collapsed width is only stored and is applied on
			// the next collapse.
			if (!column.IsExpanded)
			{
				column.Width = (GridLength)e.NewValue;
			}
		}));

	public static readonly DependencyProperty ExpandedWidthProperty = DependencyProperty.Register("ExpandedWidth", typeof(GridLength), typeof(CollapsibleColumnDefinition),
		new PropertyMetadata(new GridLength(1, GridUnitType.Auto)));

	private bool isExpanded;

	public GridLength CollapsedWidth
	{
		get { return (GridLength)GetValue(CollapsedWidthProperty); }
		set { SetValue(CollapsedWidthProperty, value); }
	}

	public GridLength ExpandedWidth
	{
		get { return (GridLength)GetValue(ExpandedWidthProperty); }
		set { SetValue(ExpandedWidthProperty, value); }
	}

	public bool IsExpanded
	{
		get { return this.isExpanded; }
		set
		{
			if (this.isExpanded == value)
			{
				return;
			}

			// The field is updated before Width. So when collapsing, OnPropertyChanged sees
			// IsExpanded as false and does not copy the collapsed width into ExpandedWidth.
			this.isExpanded = value;
			SetCurrentValue(IsExpandedProperty, value);
			this.Width = this.isExpanded ? ExpandedWidth : CollapsedWidth;
		}
	}

	public CollapsibleColumnDefinition()
	{
	}

	protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
	{
		base.OnPropertyChanged(e);
		if (e.Property == WidthProperty)
		{
			if (IsExpanded)
			{
				ExpandedWidth = Width;
			}
		}
	}
}
