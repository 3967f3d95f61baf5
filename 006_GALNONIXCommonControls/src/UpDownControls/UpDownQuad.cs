/*
 * Shows four integer spin boxes under a title and mirrors their numbers in an IntValues value.
 * Writing Value pushes all four components into the boxes. When a user edits one box, its
 * ValueChanged handler copies Value, replaces that one component and writes the copy back through
 * the same setter. Each label, bound and increment property stores a field and forwards it to one
 * child control, so its getter returns the field rather than reading the control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.UpDownControls
{
	public partial class UpDownQuad : UserControl
	{
		/// <summary>
		/// Groups every public member under one heading in the designer's property grid.
		/// </summary>
		private const string Category = "_Properties";

		/// <summary>
		/// Last value written through Value; the box handlers below keep it in step with user
		/// edits.
		/// </summary>
		private IntValues value;

		private string textTitle = "Title";
		private string textOne = "#1";
		private string textTwo = "#2";
		private string textThree = "#3";
		private string textFour = "#4";
		/// <summary>
		/// These defaults equal NumericUpDown's own defaults of 100, 0 and 1, and the designer code
		/// sets none of those bounds, so fields and boxes agree until a setter runs.
		/// </summary>
		private int maximumOne = 100;
		private int maximumTwo = 100;
		private int maximumThree = 100;
		private int maximumFour = 100;
		private int minimumOne = 0;
		private int minimumTwo = 0;
		private int minimumThree = 0;
		private int minimumFour = 0;
		private int incrementOne = 1;
		private int incrementTwo = 1;
		private int incrementThree = 1;
		private int incrementFour = 1;

		#region Event:
		/// <summary>
		/// Callers are attached to the first box's own event, so the sender they receive is that
		/// NumericUpDown and not this control. The internal handler was wired in
		/// InitializeComponent before any caller could subscribe, so it runs first and Value
		/// already holds the new number.
		/// </summary>
		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public event EventHandler ValueOneChanged {
			add { _upd1.ValueChanged += value; }
			remove { _upd1.ValueChanged -= value; }
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public event EventHandler ValueTwoChanged {
			add { _upd2.ValueChanged += value; }
			remove { _upd2.ValueChanged -= value; }
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public event EventHandler ValueThreeChanged {
			add { _upd3.ValueChanged += value; }
			remove { _upd3.ValueChanged -= value; }
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public event EventHandler ValueFourChanged {
			add { _upd4.ValueChanged += value; }
			remove { _upd4.ValueChanged -= value; }
		}
		#endregion

		#region Property:
		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public IntValues Value {
			get => value;
			// NumericUpDown throws ArgumentOutOfRangeException for a number outside its Minimum
			// and Maximum, so every component must fit its box's bounds. A box given the number it
			// already shows raises no ValueChanged, so the handlers' write-back does not re-enter
			// them.
			set {
				this.value = value;
				_upd1.Value = value.One;
				_upd2.Value = value.Two;
				_upd3.Value = value.Three;
				_upd4.Value = value.Four;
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
		public string TextOne {
			get => textOne;
			set {
				textOne = value;
				_label1.Text = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TextTwo {
			get => textTwo;
			set {
				textTwo = value;
				_label2.Text = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TextThree {
			get => textThree;
			set {
				textThree = value;
				_label3.Text = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TextFour {
			get => textFour;
			set {
				textFour = value;
				_label4.Text = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MaximumOne {
			get => maximumOne;
			set {
				// A bound below the shown number makes the box clamp it and raise ValueChanged, so
				// the clamped number reaches Value through Upd1_ValueChanged.
				maximumOne = value;
				_upd1.Maximum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MaximumTwo {
			get => maximumTwo;
			set {
				maximumTwo = value;
				_upd2.Maximum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MaximumThree {
			get => maximumThree;
			set {
				maximumThree = value;
				_upd3.Maximum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MaximumFour {
			get => maximumFour;
			set {
				maximumFour = value;
				_upd4.Maximum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MinimumOne {
			get => minimumOne;
			set {
				// A bound above the shown number clamps it upward, and the change returns to Value
				// through the same handler.
				minimumOne = value;
				_upd1.Minimum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MinimumTwo {
			get => minimumTwo;
			set {
				minimumTwo = value;
				_upd2.Minimum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MinimumThree {
			get => minimumThree;
			set {
				minimumThree = value;
				_upd3.Minimum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MinimumFour {
			get => minimumFour;
			set {
				minimumFour = value;
				_upd4.Minimum = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int IncrementOne {
			get => incrementOne;
			set {
				// Zero and negative steps are ignored without error; setting -5 after 2 keeps 2 in
				// both the field and the box.
				if(value <= 0)
					return;
				incrementOne = value;
				_upd1.Increment = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int IncrementTwo {
			get => incrementTwo;
			set {
				if(value <= 0)
					return;
				incrementTwo = value;
				_upd2.Increment = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int IncrementThree {
			get => incrementThree;
			set {
				if(value <= 0)
					return;
				incrementThree = value;
				_upd3.Increment = value;
			}
		}

		[Category(Category)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int IncrementFour {
			get => incrementFour;
			set {
				if(value <= 0)
					return;
				incrementFour = value;
				_upd4.Increment = value;
			}
		}
		#endregion

		public UpDownQuad() {
			InitializeComponent();
		}

		#region [EventManagement] Action
		/// <summary>
		/// Replaces only the first component, so the other three keep their numbers. The int cast
		/// truncates any fraction toward zero. Example: Value (1,2,3,4) with this box changed to 7
		/// becomes (7,2,3,4).
		/// </summary>
		private void Upd1_ValueChanged(object sender, EventArgs e) {
			IntValues temp = Value;
			temp.One = (int)_upd1.Value;
			Value = temp;
		}

		/// <summary>
		/// Same copy-and-replace step for the second component.
		/// </summary>
		private void Upd2_ValueChanged(object sender, EventArgs e) {
			IntValues temp = Value;
			temp.Two = (int)_upd2.Value;
			Value = temp;
		}

		private void Upd3_ValueChanged(object sender, EventArgs e) {
			IntValues temp = Value;
			temp.Three = (int)_upd3.Value;
			Value = temp;
		}

		/// <summary>
		/// Same step for the fourth component; ValueFourChanged subscribers run after it.
		/// </summary>
		private void Upd4_ValueChanged(object sender, EventArgs e) {
			IntValues temp = Value;
			temp.Four = (int)_upd4.Value;
			Value = temp;
		}
		#endregion
	}
}
