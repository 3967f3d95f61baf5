/*
 * Status-strip label that owns its own ToolTip component. Icon, balloon style and title go
 * straight to that ToolTip. The text is stored locally and is only registered on the containing
 * strip if the label already has a parent when the text is set.
 */
using System.Windows.Forms;

namespace GALNONIX.CommonControls.ToolStripControls
{
    public class ToolStripStatusLabelEx : ToolStripStatusLabel
    {
        private readonly ToolTip toolTip;
        private string toolTipText;
        private Control control;

        public ToolStripStatusLabelEx()
        {
            this.toolTip = new ToolTip();
            this.control = this.Parent;
        }

        public ToolTipIcon ToolTipIcon
        {
            get => this.toolTip.ToolTipIcon;
            set => this.toolTip.ToolTipIcon = value;
        }

        public bool ToolTipIsBalloon
        {
            get => this.toolTip.IsBalloon;
            set => this.toolTip.IsBalloon = value;
        }

        public string ToolTipText
        {
            get => this.toolTipText;
            set
            {
                this.toolTipText = value;

                // SetToolTip works on controls, not on tool strip items, so the text is attached
                // to the parent strip and shows over the whole strip. If there is no parent yet,
                // the text is only stored.
                var c = this.Parent;
                if (c != null)
                {
                    this.toolTip.SetToolTip(c, value);
                }
            }
        }

        public string ToolTipTitle
        {
            get => this.toolTip.ToolTipTitle;
            set => this.toolTip.ToolTipTitle = value;
        }
    }
}
