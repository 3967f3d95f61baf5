/*
 * Builds two checklists by reflection: one item for each bool property of the statistics
 * visibility options, and one for each bool property of the "Default" alert options, each checked
 * as its property is set. OK writes the checks back into the same properties by position,
 * publishes the row visibility and a refilter request on the hub, then closes. Cancel closes
 * without writing anything. Args must be a FormSettingsArgs before Load, or the form closes at
 * once.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using GALNONIX.Common;
using GALNONIX.Common.JTAlertOldV2Lib;

namespace Decodes
{
    /// <summary>
    /// The settings nothing else edits: the rows the statistics views show, and the alerts of
    /// instance "Default" that the "Only Alerts Enabled per Source" filter counts. OK stores them,
    /// tells the statistics window (EventStatsSettingsChanged) and has the grid refiltered
    /// (EventSettingsChanged).
    /// </summary>
    public class FormSettingsDialog : Form, IChildForm
    {
        #region Class Variables

        private IContainer components;

        private Label LblStats;
        private CheckedListBox ClbStats;
        private Label LblAlerts;
        private CheckedListBox ClbAlerts;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnOK;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnCancel;

        /// <summary>
        /// Set in Load; the OK handler reaches Settings and Hub through it.
        /// </summary>
        private FormSettingsArgs args;

        #endregion Class Variables

        #region Constructors

        public FormSettingsDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public object Args { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Only properties typed exactly bool are taken, so a bool? property gets no item. Fill and
        /// Store match item i with array element i, so the pairing holds only while both calls
        /// return the properties in the same order.
        /// </summary>
        private static PropertyInfo[] Bools(object options) => options.GetType().GetProperties().Where(p => p.PropertyType == typeof(bool)).ToArray();

        /// <summary>
        /// Item i is the options object's bool property i, checked as it is set; its text is the
        /// property name without the given prefix.
        /// </summary>
        private static void Fill(CheckedListBox clb, object options, string prefix)
        {
            clb.Items.Clear();
            foreach (var p in Bools(options))
            {
                // With prefix "Alert", a property named AlertX shows as "X", and a name without
                // the prefix shows in full. An empty prefix leaves every name whole, because every
                // string starts with the empty string.
                clb.Items.Add(p.Name.Substring(p.Name.StartsWith(prefix) ? prefix.Length : 0), (bool)p.GetValue(options));
            }
        }

        private static void Store(CheckedListBox clb, object options)
        {
            var properties = Bools(options);
            for (var i = 0; i < properties.Length; i++)
            {
                // Every property is set, checked or not, so unchecking an item clears its
                // property.
                properties[i].SetValue(options, clb.GetItemChecked(i));
            }
        }

        private void FormSettingsDialog_Load(object sender, EventArgs e)
        {
            if (!(Args is FormSettingsArgs formArgs))
            {
                Close();
                return;
            }

            args = formArgs;
            Text = args.FormTitle;
            Fill(ClbStats, args.Settings.Stats.Visible, string.Empty);
            Fill(ClbAlerts, args.Settings.AlertsEnabledNew["Default"], "Alert");
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            var visible = args.Settings.Stats.Visible;
            Store(ClbStats, visible);
            Store(ClbAlerts, args.Settings.AlertsEnabledNew["Default"]);

            // Each row flag copies one property of visible; for example Dxcc feeds
            // VisibleCountriesRow.
            args.Hub.Publish(new EventStatsSettingsChanged
            {
                VisiblePeriodRow = visible.Period,
                VisibleCallsignsRow = visible.Callsign,
                VisibleCountriesRow = visible.Dxcc,
                VisibleStatesRow = visible.State,
                VisibleProvincesRow = visible.Province,
                VisibleContinentsRow = visible.Continent,
                VisibleCQZonesRow = visible.CQZone,
                VisibleITUZonesRow = visible.ITUZone,
                VisibleCntysRow = visible.Cnty,
                VisibleGridsquaresRow = visible.Gridsquare,
                VisiblePrefixesRow = visible.Prefix
            });
            // Refilter is requested because the alert choices change what the "Only Alerts Enabled
            // per Source" filter counts.
            args.Hub.Publish(new EventSettingsChanged { Refilter = true });
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Only OK calls Store, so Cancel leaves both option objects as they were.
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
            this.LblStats = new System.Windows.Forms.Label();
            this.ClbStats = new System.Windows.Forms.CheckedListBox();
            this.LblAlerts = new System.Windows.Forms.Label();
            this.ClbAlerts = new System.Windows.Forms.CheckedListBox();
            this.BtnOK = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.BtnCancel = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.SuspendLayout();
            // 
            // LblStats
            // 
            this.LblStats.Location = new System.Drawing.Point(12, 9);
            this.LblStats.Name = "LblStats";
            this.LblStats.Size = new System.Drawing.Size(170, 30);
            this.LblStats.Text = "Statistics rows shown";
            // 
            // ClbStats
            // 
            this.ClbStats.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ClbStats.CheckOnClick = true;
            this.ClbStats.Location = new System.Drawing.Point(12, 42);
            this.ClbStats.Name = "ClbStats";
            this.ClbStats.Size = new System.Drawing.Size(170, 200);
            this.ClbStats.TabIndex = 0;
            // 
            // LblAlerts
            // 
            this.LblAlerts.Location = new System.Drawing.Point(194, 9);
            this.LblAlerts.Name = "LblAlerts";
            this.LblAlerts.Size = new System.Drawing.Size(170, 30);
            this.LblAlerts.Text = "Alerts counted by \"Only Alerts Enabled per Source\"";
            // 
            // ClbAlerts
            // 
            this.ClbAlerts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ClbAlerts.CheckOnClick = true;
            this.ClbAlerts.Location = new System.Drawing.Point(194, 42);
            this.ClbAlerts.Name = "ClbAlerts";
            this.ClbAlerts.Size = new System.Drawing.Size(170, 200);
            this.ClbAlerts.TabIndex = 1;
            // 
            // BtnOK
            // 
            this.BtnOK.Location = new System.Drawing.Point(208, 252);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(75, 25);
            this.BtnOK.TabIndex = 2;
            this.BtnOK.Text = "OK";
            this.BtnOK.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new System.Drawing.Point(289, 252);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 25);
            this.BtnCancel.TabIndex = 3;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FormSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 289);
            this.Controls.Add(this.LblStats);
            this.Controls.Add(this.ClbStats);
            this.Controls.Add(this.LblAlerts);
            this.Controls.Add(this.ClbAlerts);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.BtnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettingsDialog";
            this.ShowInTaskbar = false;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.FormSettingsDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #endregion Methods
    }
}
