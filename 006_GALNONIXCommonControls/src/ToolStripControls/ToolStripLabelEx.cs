/*
 * Hosts a LabelEx control as a tool strip item for menus, context menus and status strips. Each
 * tooltip property reads and writes straight through to the hosted LabelEx, so the item keeps no
 * tooltip state of its own. How the icon, balloon style, text and title behave is therefore
 * decided entirely by LabelEx.
 */
using GALNONIX.CommonControls.LabelEx;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GALNONIX.CommonControls.ToolStripControls
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.MenuStrip | ToolStripItemDesignerAvailability.ContextMenuStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class ToolStripLabelEx : ToolStripControlHost
    {
        public ToolStripLabelEx() : base(new LabelEx.LabelEx()) { }

        public LabelEx.LabelEx LabelExControl => this.Control as LabelEx.LabelEx;

        public ToolTipIcon ToolTipIcon
        {
            get => this.LabelExControl.ToolTipIcon;
            set => this.LabelExControl.ToolTipIcon = value;
        }

        public bool ToolTipIsBalloon
        {
            get => this.LabelExControl.ToolTipIsBalloon;
            set => this.LabelExControl.ToolTipIsBalloon = value;
        }

        /// <summary>
        /// Tells the designer to edit the tooltip text in a multiline text box, so line breaks can
        /// be entered at design time.
        /// </summary>
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public string ToolTipText
        {
            get => this.LabelExControl.ToolTipText;
            set => this.LabelExControl.ToolTipText = value;
        }

        public string ToolTipTitle
        {
            get => this.LabelExControl.ToolTipTitle;
            set => this.LabelExControl.ToolTipTitle = value;
        }
    }
}
