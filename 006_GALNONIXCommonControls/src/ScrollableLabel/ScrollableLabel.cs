using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.ScrollableLabel
{
    /// <summary>
    /// A label inside a scrolling panel: the label grows with its text and, with AutoScroll on,
    /// the panel shows scroll bars once the text is larger than the control. AppendText keeps the
    /// last line in view.
    /// </summary>
    [ToolboxBitmap(typeof(Label))]
    public class ScrollableLabel : Panel
    {
        private readonly Label label;

        public ScrollableLabel()
        {
            label = new Label { AutoSize = true, Location = new Point(0, 0) };
            Controls.Add(label);
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get => label.Text;
            set => label.Text = value;
        }

        public void AppendText(string text)
        {
            label.Text += text;
            // Scrolls to the bottom left, where the appended text ends.
            AutoScrollPosition = new Point(0, label.Height);
        }
    }
}
