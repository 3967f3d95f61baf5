/*
 * A small window lists the main grid's columns as checkboxes and shows or hides each column as its
 * box changes. On Load it reads its FormColumnsArgs, takes the title and hub from them, and
 * subscribes to EventColumnsChanged. Each such event refills the list from the published column
 * collection and keeps that collection. Each later check then sets the visibility of the column at
 * the same index. The subscription is released when the form closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Easy.MessageHub;

using GALNONIX.Common;
using GALNONIX.Common.MessageHub;
using GALNONIX.Core;

namespace Decodes
{
    /// <summary>
    /// Lists the main grid's columns, as the main window hands them over with
    /// EventColumnsChanged; checking or unchecking one shows or hides that column at once.
    /// </summary>
    public class FormColumnsDialog : Form, IChildForm, ISubscriber<EventColumnsChanged>
    {
        #region Class Variables

        private IContainer components;

        private CheckedListBox ClbColumns;
        private Label LblHeading;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnClose;

        private IMessageHub hub;
        private DataGridViewColumnCollection dgvCols;
        /// <summary>
        /// The hub subscription token, kept so FormClosing can unsubscribe the same handler that
        /// Load registered.
        /// </summary>
        private Guid tokenColumnsChanged;

        private readonly HubHelper hubHelper = new HubHelper();

        #endregion Class Variables

        #region Constructors

        public FormColumnsDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public object Args { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Item i of the list is column i of the grid (FormLib.PopulateColumnsList).
        /// </summary>
        public void OnEvent(EventColumnsChanged e)
        {
            SynchronizeInvoke.Invoke(ClbColumns, () =>
            {
                // The collection is cleared while the list is refilled, so ItemCheck events raised
                // by populating write nothing back to the grid; it is set again once the list
                // matches.
                dgvCols = null;
                FormLib.PopulateColumnsList(ClbColumns, e.DgvCols);
                dgvCols = e.DgvCols;
            });
        }

        private void ClbColumns_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Checks made before any event has arrived, or at an index past the column count, are
            // ignored.
            if (dgvCols != null && e.Index < dgvCols.Count)
            {
                dgvCols[e.Index].Visible = e.NewValue == CheckState.Checked;
            }
        }

        private void FormColumnsDialog_Load(object sender, EventArgs e)
        {
            // Without FormColumnsArgs there is no hub to subscribe to, so the form closes at once.
            if (!(Args is FormColumnsArgs args))
            {
                Close();
                return;
            }

            Text = args.FormTitle;
            hub = args.Hub;
            // The returned token replaces the stored one, and FormClosing unsubscribes with it.
            tokenColumnsChanged = hubHelper.Subscribe<EventColumnsChanged>(hub, tokenColumnsChanged, OnEvent);
        }

        private void FormColumnsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            hubHelper.Unsubscribe(hub, tokenColumnsChanged);
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ClbColumns = new System.Windows.Forms.CheckedListBox();
            this.LblHeading = new System.Windows.Forms.Label();
            this.BtnClose = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.SuspendLayout();
            // 
            // LblHeading
            // 
            this.LblHeading.Location = new System.Drawing.Point(12, 9);
            this.LblHeading.Name = "LblHeading";
            this.LblHeading.Size = new System.Drawing.Size(216, 20);
            this.LblHeading.Text = "Check the columns to show";
            // 
            // ClbColumns
            // 
            this.ClbColumns.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ClbColumns.CheckOnClick = true;
            this.ClbColumns.FormattingEnabled = true;
            this.ClbColumns.Location = new System.Drawing.Point(12, 32);
            this.ClbColumns.Name = "ClbColumns";
            this.ClbColumns.Size = new System.Drawing.Size(216, 362);
            this.ClbColumns.TabIndex = 0;
            this.ClbColumns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ClbColumns_ItemCheck);
            // 
            // BtnClose
            // 
            this.BtnClose.Location = new System.Drawing.Point(153, 402);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 25);
            this.BtnClose.TabIndex = 1;
            this.BtnClose.Text = "Close";
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // FormColumnsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 439);
            this.Controls.Add(this.LblHeading);
            this.Controls.Add(this.ClbColumns);
            this.Controls.Add(this.BtnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormColumnsDialog";
            this.ShowInTaskbar = false;
            this.Text = "Columns";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormColumnsDialog_FormClosing);
            this.Load += new System.EventHandler(this.FormColumnsDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #endregion Methods
    }
}
