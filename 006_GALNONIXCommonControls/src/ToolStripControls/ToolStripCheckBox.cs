/*
 * Wraps a WinForms CheckBox so it can be placed in menu, context-menu and status strips. It
 * exposes the box's Checked state and re-raises its CheckedChanged notifications with this host
 * item as the sender.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GALNONIX.CommonControls.ToolStripControls
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.MenuStrip | ToolStripItemDesignerAvailability.ContextMenuStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class ToolStripCheckBox : ToolStripControlHost
    {
        public ToolStripCheckBox() : base(new CheckBox()) { }

        public CheckBox CheckBoxControl => this.Control as CheckBox;

        public bool Checked
        {
            get => this.CheckBoxControl.Checked;
            set => this.CheckBoxControl.Checked = value;
        }

        public event EventHandler CheckedChanged;

        /// <summary>
        /// The host calls this when a control is attached. The handler added here re-raises
        /// CheckedChanged, so subscribers receive the ToolStripCheckBox rather than the inner
        /// CheckBox as sender.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control c)
        {
            base.OnSubscribeControlEvents(c);
            var control = (CheckBox)c;
            control.CheckedChanged += this.OnCheckedChanged;
        }

        /// <summary>
        /// Removes the same handler that OnSubscribeControlEvents added, so a detached control no
        /// longer raises events through this item.
        /// </summary>
        protected override void OnUnsubscribeControlEvents(Control c)
        {
            base.OnUnsubscribeControlEvents(c);
            var control = (CheckBox)c;
            control.CheckedChanged -= this.OnCheckedChanged;
        }

        private void OnCheckedChanged(object sender, EventArgs e) { this.CheckedChanged?.Invoke(this, e); }
    }
}
