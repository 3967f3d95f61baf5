/*
 * Shows width and height spin boxes under a title and mirrors them in a System.Drawing.Size.
 * Setting Value fills both boxes. A user edit in either box copies Value, replaces that one
 * dimension and writes the copy back through the setter. Label, bound and increment properties
 * store a field and forward it to one child control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.UpDownControls
{
	[DefaultEvent(nameof(ValueChanged))]
	public partial class UpDownSize : UserControl
	{
		private const string Category = "_Properties";

		private Size value;

		private string textTitle = "Size";
		private string textWidth = "Width";
		private string textHeight = "Height";
		private int maximumWidth = 100;
		private int maximumHeight = 100;
		private int minimumWidth = 0;
		private int minimumHeight = 0;
		private int incrementWidth = 1;
		private int incrementHeight = 1;

		#region Event:
		/// <summary>
		/// One subscription is added to both boxes, so a caller hears each dimension change
		/// separately, with the changed box as sender. Removing must pass the same delegate to
		/// detach it from both.
		/// </summary>
		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public event EventHandler ValueChanged {
			add {
				_updWidth.ValueChanged += value;
				_updHeight.ValueChanged += value;
			}
			remove {
				_updWidth.ValueChanged -= value;
				_updHeight.ValueChanged -= value;
			}
		}
		#endregion

		#region Property:
		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Size Value {
			get => value;
			// Both dimensions must lie within their box's Minimum and Maximum or NumericUpDown
			// throws; a negative Width under the default minimum of 0 fails.
			set {
				this.value = value;
				_updWidth.Value = value.Width;
				_updHeight.Value = value.Height;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TextTitle {
			get => textTitle;
			set {
				textTitle = value;
				_labelTitle.Text = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TextWidth {
			get => textWidth;
			set {
				textWidth = value;
				_labelWidth.Text = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TextHeight {
			get => textHeight;
			set {
				textHeight = value;
				_labelHeight.Text = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MaximumWidth {
			get => maximumWidth;
			set {
				maximumWidth = value;
				// A bound below the shown width clamps the box, whose ValueChanged then updates
				// Value through UpdWidth_ValueChanged.
				_updWidth.Maximum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MaximumHeight {
			get => maximumHeight;
			set {
				maximumHeight = value;
				_updHeight.Maximum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MinimumWidth {
			get => minimumWidth;
			set {
				minimumWidth = value;
				_updWidth.Minimum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MinimumHeight {
			get => minimumHeight;
			set {
				minimumHeight = value;
				_updHeight.Minimum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int IncrementWidth {
			get => incrementWidth;
			set {
				// Non-positive steps are dropped without error, keeping the earlier increment.
				if(value <= 0)
					return;
				incrementWidth = value;
				_updWidth.Increment = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int IncrementHeight {
			get => incrementHeight;
			set {
				if(value <= 0)
					return;
				incrementHeight = value;
				_updHeight.Increment = value;
			}
		}
		#endregion

		public UpDownSize() {
			InitializeComponent();
		}

		#region [EventManagement] Action
		/// <summary>
		/// Size is a struct, so the handler edits a copy and reassigns it. Example: Value 10x20
		/// with the width box moved to 15 becomes 15x20; the height box is set to 20 again, which
		/// raises no event.
		/// </summary>
		private void UpdWidth_ValueChanged(object sender, EventArgs e) {
			Size temp = Value;
			temp.Width = (int)_updWidth.Value;
			Value = temp;
		}

		/// <summary>
		/// Mirrors the width handler for Height.
		/// </summary>
		private void UpdHeight_ValueChanged(object sender, EventArgs e) {
			Size temp = Value;
			temp.Height = (int)_updHeight.Value;
			Value = temp;
		}
		#endregion
	}
}
