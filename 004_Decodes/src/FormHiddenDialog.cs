/*
 * Lets the user take values out of a filter's hidden set. Load copies the hub, the filter's id set
 * and a KVPair source from FormHiddenArgs. It then fills a sorted checked list with every pair
 * whose Value is not blank, each one checked and tagged with its Key. OK removes from the id set
 * each tag whose item is unchecked and publishes EventSettingsChanged with Refilter set; Cancel
 * closes without touching the set. intHashSet is the caller's own HashSet reference, so those
 * removals are visible to the caller after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Easy.MessageHub;

using GALNONIX.Common;
using GALNONIX.Common.MessageHub;

using NLog;

using static GALNONIX.Core.MyNLogger;

namespace Decodes
{
    /// <summary>
    /// The dialog used for all 'Hidden' forms in this project. 
    /// This class is used for setting which values in the filter are hidden.
    /// </summary>
    public class FormHiddenDialog : Form, IChildForm
    {
        private static readonly Logger Nlog = LogManager(MethodBase.GetCurrentMethod().DeclaringType?.FullName);

        #region Class Variables

        private IContainer components;

        private CheckedListBox ClbItems;
        private Label LblHeading;
        private TableLayoutPanel tableLayoutPanel1;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnClear;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnOK;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnCancel;

        private IMessageHub hub;

        /// <summary>
        /// Same HashSet instance as args.FilterHashSet, so changes here alter the caller's filter
        /// directly; this dialog only removes entries.
        /// </summary>
        private HashSet<int> intHashSet = null;

        /// <summary>
        /// Source of the list items: each Key becomes an item's Tag and each Value its text.
        /// </summary>
        private HashSet<KVPair> kvHashSet;

        readonly HubHelper hubHelper = new HubHelper();

        #endregion Class Variables

        #region Constructors

        public FormHiddenDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the initialization arguments passed into the form class as an object - must be cast to the Args class.
        /// </summary>
        public object Args { get; set; }

        #endregion Properties

        #region Methods

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only closes when the set is null or empty. Items are matched by Tag, not position,
        /// because the list is Sorted. An unchecked item whose tag is in the set is removed;
        /// checked items and tags not in the set are left alone. The publish sits inside the loop,
        /// so it runs once for each CheckListBoxItem examined.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            if (intHashSet != null && intHashSet.Count > 0)
            {
                for (int i = 0; i < ClbItems.Items.Count; i++)
                {
                    if (!(ClbItems.Items[i] is CheckListBoxItem item))
                    {
                        continue;
                    }

                    int tag = item.Tag;

                    if (intHashSet.Contains(tag))
                    {
                        if (!ClbItems.GetItemChecked(i))
                        {
                            intHashSet.Remove(tag);
                        }
                    }

                    hub.Publish(new EventSettingsChanged { Refilter = true });
                }
            }

            Close();
        }

        private void ClbColumns_ItemCheck(object sender, ItemCheckEventArgs e)
        {
        }

        private void ClbColumns_MouseDown(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the point is not over an item; otherwise that item's
            // check state is flipped.
            int index = ClbItems.IndexFromPoint(e.Location);
            if (index != -1)
            {
                ClbItems.SetItemChecked(index, !ClbItems.GetItemChecked(index));
            }
        }

        private void FormColumns_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void FormColumns_Load(object sender, EventArgs e)
        {
            // Closes without filling the list when Args is missing or of another type.
            if (!(Args is FormHiddenArgs args))
            {
                Close();
                return;
            }

            Text = args.FormTitle;
            hub = args.Hub;
            intHashSet = args.FilterHashSet;
            kvHashSet = args.KvHashSet;

            LblHeading.Text = args.Heading;

            ClbItems.Items.Clear();

            // A null or empty source leaves the list empty, so OK then removes nothing.
            if (kvHashSet == null || kvHashSet.Count <= 0)
            {
                return;
            }

            foreach (KVPair kvp in kvHashSet)
            {
                if (string.IsNullOrWhiteSpace(kvp.Value))
                {
                    continue;
                }

                // Added checked, since unchecking is what marks a value for removal in OK;
                // blank-valued pairs are skipped, so their keys stay in the set.
                ClbItems.Items.Add(new CheckListBoxItem { Text = kvp.Value, Tag = kvp.Key }, true);
            }
        }

        /// <summary>
        /// Clear all check boxes.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            // Unchecks every item; the filter set changes only if OK is pressed afterwards.
            for (int i = 0; i < ClbItems.Items.Count; i++)
            {
                ClbItems.SetItemChecked(i, false);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases the designer's component container when disposing, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ClbItems = new System.Windows.Forms.CheckedListBox();
            this.LblHeading = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BtnClear = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.BtnOK = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.BtnCancel = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ClbItems
            // 
            this.ClbItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ClbItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ClbItems.CheckOnClick = true;
            this.ClbItems.FormattingEnabled = true;
            this.ClbItems.Location = new System.Drawing.Point(12, 109);
            this.ClbItems.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.ClbItems.Name = "ClbItems";
            this.ClbItems.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.ClbItems.Size = new System.Drawing.Size(393, 218);
            this.ClbItems.Sorted = true;
            this.ClbItems.TabIndex = 39;
            this.ClbItems.TabStop = false;
            this.ClbItems.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ClbColumns_ItemCheck);
            this.ClbItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ClbColumns_MouseDown);
            // 
            // LblHeading
            // 
            this.LblHeading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LblHeading.Location = new System.Drawing.Point(15, 24);
            this.LblHeading.Name = "LblHeading";
            this.LblHeading.Size = new System.Drawing.Size(391, 79);
            this.LblHeading.TabIndex = 40;
            this.LblHeading.Text = "Uncheck the \"{0}\" that will no longer be hidden in the data-view display";
            this.LblHeading.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.Controls.Add(this.BtnOK, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.BtnCancel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.BtnClear, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 352);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(394, 41);
            this.tableLayoutPanel1.TabIndex = 45;
            // 
            // BtnClear
            // 
            this.BtnClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClear.AutoSize = true;
            this.BtnClear.Location = new System.Drawing.Point(3, 3);
            this.BtnClear.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.Size = new System.Drawing.Size(108, 35);
            this.BtnClear.TabIndex = 46;
            this.BtnClear.Text = "Clear All";
            this.BtnClear.UseVisualStyleBackColor = true;
            this.BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOK.AutoSize = true;
            this.BtnOK.Location = new System.Drawing.Point(141, 3);
            this.BtnOK.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(111, 35);
            this.BtnOK.TabIndex = 46;
            this.BtnOK.Text = "OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCancel.AutoSize = true;
            this.BtnCancel.Location = new System.Drawing.Point(282, 3);
            this.BtnCancel.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(109, 35);
            this.BtnCancel.TabIndex = 47;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FormHiddenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 405);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.LblHeading);
            this.Controls.Add(this.ClbItems);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHiddenDialog";
            this.ShowInTaskbar = false;
            this.Text = "Select Hidden";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormColumns_FormClosing);
            this.Load += new System.EventHandler(this.FormColumns_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code

        #endregion Methods
    }
}
