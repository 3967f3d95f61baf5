/*
 * Shows a fixed dialog with no control box, centred on its parent, whose one label fills the
 * window. The message comes from Args, which must be set before the form loads. Load copies it
 * into the label, and any value that is not a string closes the form at once.
 */
#region Using Directives
using System;
using System.Windows.Forms;

using GALNONIX.Common;

#endregion

namespace Decodes
{

    public class FormBusy : Form, IChildForm
        {
        #region Constructor
        public FormBusy()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Properties
        public object Args { get; set; }

        #endregion
        #region Event Handlers
        /// <summary>
        /// Args is read only here, so changing it after Load leaves the text as it was.
        /// </summary>
        private void FormBusy_Load(object sender, EventArgs e)
        {
            if (!(Args is string sMessage))
            {
                Close();
                return;
            }

            LblMessage.Text = sMessage;
        }

        #endregion

        #region Windows Form Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private Label LblMessage;

        private void InitializeComponent()
        {
            this.LblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LblMessage
            // 
            this.LblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblMessage.Location = new System.Drawing.Point(4, 4);
            this.LblMessage.Margin = new System.Windows.Forms.Padding(0);
            this.LblMessage.Name = "LblMessage";
            this.LblMessage.Size = new System.Drawing.Size(510, 130);
            this.LblMessage.TabIndex = 0;
            this.LblMessage.Text = "Please standby";
            this.LblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormBusy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 138);
            this.ControlBox = false;
            this.Controls.Add(this.LblMessage);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBusy";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FormBusy_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
