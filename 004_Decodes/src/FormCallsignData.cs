/*
 * Shows what the history holds for one callsign. Load fills the combo box with the database's
 * CallSortedSet. A callsign chosen from the list, or typed in and confirmed with Enter, goes to
 * ShowStats. ShowStats opens its own DecodesDB for each lookup and calls Lookup. Lookup runs a
 * callsign-only DecodesHistoryFilter and builds a CallsignStats. ShowStats then writes the summary
 * text and binds the decode list to the grid.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using GALNONIX.Common;
using GALNONIX.Common.Ham;

namespace Decodes
{
    /// <summary>
    /// What the history knows of one callsign, chosen from the callsigns in it or typed in: how
    /// often it was decoded, where it is (from its newest decode) and its decodes, newest first.
    /// </summary>
    public class FormCallsignData : Form, IChildForm
    {
        #region Class Variables

        private IContainer components;

        private Label LblCallsign;
        private ComboBox CboCallsign;
        private Label LblStats;
        private DataGridView DgvDecodes;

        private FormCallsignDataArgs args;

        #endregion Class Variables

        #region Constructors

        public FormCallsignData()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public object Args { get; set; }

        #endregion Properties

        #region Methods

        internal static CallsignStats Lookup(DecodesDB db, string callsign)
        {
            // Rows = int.MaxValue removes the row cap, so DecodesCount counts every decode of the
            // callsign. Apply must run before Query is read.
            var filter = new DecodesHistoryFilter { Callsign = callsign, Rows = int.MaxValue };
            filter.Apply();
            var rows = db.GetDecodes(filter.Query, 0);
            var stats = new CallsignStats(callsign) { DecodesCount = rows.Count };

            // With no rows, the stats keep their defaults: count 0, empty location fields and an
            // empty decode list.
            if (rows.Count > 0)
            {
                // Location, zone, distance and QSL flags all come from this first row only.
                var last = rows[0];
                stats.Grid = last.Grid;
                stats.Country = last.DxccName;
                stats.State = last.StateName;
                stats.Cnty = HamMisc.CntyName(last.Cnty_id);
                stats.Continent = DecodesDB.ContName(last.Cont);
                stats.CQZone = last.CQZ;
                stats.Distance = last.Distance;
                stats.Bearing = last.Bearing;
                stats.Lotw = last.Lotw;
                stats.Eqsl = last.Eqsl;
                stats.LastDecodes.AddRange(rows.Select(r => new DecodeRecordBrief(r)));
            }

            return stats;
        }

        private void ShowStats(string callsign)
        {
            CallsignStats stats;

            // The connection is disposed before the labels are updated, so no connection stays
            // open between lookups.
            using (var db = new DecodesDB(args.DBDataFile, args.DBLookupFile))
            {
                // Trimmed and upper-cased to match the stored form, e.g. " k1abc " becomes
                // "K1ABC".
                stats = Lookup(db, callsign.Trim().ToUpperInvariant());
            }

            // The distance and bearing part is left out while Distance is 0, the same rule that
            // DecodeRecord.DistanceVal follows.
            LblStats.Text = $"Decodes : {stats.DecodesCount}{Environment.NewLine}"
                + $"Country : {stats.Country}   Continent : {stats.Continent}   CQ zone : {stats.CQZone}{Environment.NewLine}"
                + $"State : {stats.State}   County : {stats.Cnty}   Grid : {stats.Grid}{Environment.NewLine}"
                + (stats.Distance > 0 ? $"Distance : {stats.Distance} km   Bearing : {stats.Bearing}   " : string.Empty) + $"LoTW : {stats.Lotw.YesNo()}   eQSL : {stats.Eqsl.YesNo()}";
            DgvDecodes.DataSource = stats.LastDecodes;
        }

        private void FormCallsignData_Load(object sender, EventArgs e)
        {
            if (!(Args is FormCallsignDataArgs formArgs))
            {
                Close();
                return;
            }

            args = formArgs;
            Text = args.FormTitle;

            using (var db = new DecodesDB(args.DBDataFile, args.DBLookupFile))
            {
                // These items are also the auto-complete source set in the designer.
                CboCallsign.Items.AddRange(db.CallSortedSet.Cast<object>().ToArray());
            }
        }

        private void CboCallsign_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Raised only when the user picks from the list, not when the text is edited.
            ShowStats((string)CboCallsign.SelectedItem);
        }

        private void CboCallsign_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Typed text need not be one of the listed callsigns. An unknown call shows 0
                // decodes.
                ShowStats(CboCallsign.Text);
            }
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
            this.LblCallsign = new System.Windows.Forms.Label();
            this.CboCallsign = new System.Windows.Forms.ComboBox();
            this.LblStats = new System.Windows.Forms.Label();
            this.DgvDecodes = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDecodes)).BeginInit();
            this.SuspendLayout();
            // 
            // LblCallsign
            // 
            this.LblCallsign.AutoSize = true;
            this.LblCallsign.Location = new System.Drawing.Point(12, 15);
            this.LblCallsign.Name = "LblCallsign";
            this.LblCallsign.Text = "Callsign";
            // 
            // CboCallsign
            // 
            this.CboCallsign.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CboCallsign.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CboCallsign.Location = new System.Drawing.Point(70, 12);
            this.CboCallsign.Name = "CboCallsign";
            this.CboCallsign.Size = new System.Drawing.Size(140, 21);
            this.CboCallsign.TabIndex = 0;
            this.CboCallsign.SelectionChangeCommitted += new System.EventHandler(this.CboCallsign_SelectionChangeCommitted);
            this.CboCallsign.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CboCallsign_KeyDown);
            // 
            // LblStats
            // 
            this.LblStats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LblStats.Location = new System.Drawing.Point(12, 42);
            this.LblStats.Name = "LblStats";
            this.LblStats.Size = new System.Drawing.Size(436, 60);
            // 
            // DgvDecodes
            // 
            this.DgvDecodes.AllowUserToAddRows = false;
            this.DgvDecodes.AllowUserToDeleteRows = false;
            this.DgvDecodes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DgvDecodes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DgvDecodes.Location = new System.Drawing.Point(12, 108);
            this.DgvDecodes.Name = "DgvDecodes";
            this.DgvDecodes.ReadOnly = true;
            this.DgvDecodes.RowHeadersVisible = false;
            this.DgvDecodes.Size = new System.Drawing.Size(436, 200);
            this.DgvDecodes.TabIndex = 1;
            // 
            // FormCallsignData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 320);
            this.Controls.Add(this.LblCallsign);
            this.Controls.Add(this.CboCallsign);
            this.Controls.Add(this.LblStats);
            this.Controls.Add(this.DgvDecodes);
            this.MinimumSize = new System.Drawing.Size(360, 250);
            this.Name = "FormCallsignData";
            this.ShowInTaskbar = false;
            this.Text = "Callsign";
            this.Load += new System.EventHandler(this.FormCallsignData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DgvDecodes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code

        #endregion Methods
    }
}
