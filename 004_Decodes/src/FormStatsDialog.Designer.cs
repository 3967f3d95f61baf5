namespace Decodes;

using static GALNONIX.Common.DecodesLib;
using GALNONIX.CommonControls.DHStatisticsView;

partial class FormStatsDialog
{
	private System.ComponentModel.IContainer? components = null;

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStatsDialog));
		DbStatsCounts dbStatsCounts1 = new DbStatsCounts();
		DbStatsCounts dbStatsCounts2 = new DbStatsCounts();
		DbStatsCounts dbStatsCounts3 = new DbStatsCounts();
		DbStatsCounts dbStatsCounts4 = new DbStatsCounts();
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
		this.FLPanel = new System.Windows.Forms.FlowLayoutPanel();
		this.DHStatsTotal = new DHStatisticsView();
		this.DHStatsToday = new DHStatisticsView();
		this.DHStatsYesterday = new DHStatisticsView();
		this.DHStatsFiltered = new DHStatisticsView();
		this.LblTitle = new System.Windows.Forms.Label();
		this.Dgv = new System.Windows.Forms.DataGridView();
		this.BwQueryDb = new System.ComponentModel.BackgroundWorker();
		this.FLPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.Dgv)).BeginInit();
		this.SuspendLayout();
		// 
		// FLPanel
		// 
		resources.ApplyResources(this.FLPanel, "FLPanel");
		this.FLPanel.BackColor = System.Drawing.SystemColors.Window;
		this.FLPanel.Controls.Add(this.DHStatsTotal);
		this.FLPanel.Controls.Add(this.DHStatsToday);
		this.FLPanel.Controls.Add(this.DHStatsYesterday);
		this.FLPanel.Controls.Add(this.DHStatsFiltered);
		this.FLPanel.Name = "FLPanel";
		this.FLPanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.FLPanel_Layout);
		// 
		// DHStatsTotal
		// 
		dbStatsCounts1.Bands = 0;
		dbStatsCounts1.Callsigns = 0;
		dbStatsCounts1.Cntys = 0;
		dbStatsCounts1.Continents = 0;
		dbStatsCounts1.Countries = 0;
		dbStatsCounts1.CQNames = 0;
		dbStatsCounts1.Cqzones = 0;
		dbStatsCounts1.Gridsquares = 0;
		dbStatsCounts1.Instances = 0;
		dbStatsCounts1.Modes = 0;
		dbStatsCounts1.Period = "";
		dbStatsCounts1.Prefixes = 0;
		dbStatsCounts1.Records = 0L;
		dbStatsCounts1.SourceNames = 0;
		dbStatsCounts1.States = 0;
		this.DHStatsTotal.Data = dbStatsCounts1;
		this.DHStatsTotal.Expanded = true;
		resources.ApplyResources(this.DHStatsTotal, "DHStatsTotal");
		this.DHStatsTotal.Name = "DHStatsTotal";
		this.DHStatsTotal.ShowCallsignsRow = true;
		this.DHStatsTotal.ShowCntysRow = true;
		this.DHStatsTotal.ShowContinentsRow = true;
		this.DHStatsTotal.ShowCountriesRow = true;
		this.DHStatsTotal.ShowCQZonesRow = true;
		this.DHStatsTotal.ShowGridsquaresRow = true;
		this.DHStatsTotal.ShowPeriodRow = true;
		this.DHStatsTotal.ShowPrefixesRow = true;
		this.DHStatsTotal.ShowStatesRow = true;
		this.DHStatsTotal.CellDoubleClick += new System.EventHandler<GALNONIX.Common.MiscLibrary.CellLocation>(this.DHStatsTotal_CellDoubleClick);
		this.DHStatsTotal.ExpandedChanged += new System.EventHandler<bool>(this.DHStatsTotal_ExpandedChanged);
		// 
		// DHStatsToday
		// 
		dbStatsCounts2.Bands = 0;
		dbStatsCounts2.Callsigns = 0;
		dbStatsCounts2.Cntys = 0;
		dbStatsCounts2.Continents = 0;
		dbStatsCounts2.Countries = 0;
		dbStatsCounts2.CQNames = 0;
		dbStatsCounts2.Cqzones = 0;
		dbStatsCounts2.Gridsquares = 0;
		dbStatsCounts2.Instances = 0;
		dbStatsCounts2.Modes = 0;
		dbStatsCounts2.Period = "";
		dbStatsCounts2.Prefixes = 0;
		dbStatsCounts2.Records = 0L;
		dbStatsCounts2.SourceNames = 0;
		dbStatsCounts2.States = 0;
		this.DHStatsToday.Data = dbStatsCounts2;
		this.DHStatsToday.Expanded = true;
		resources.ApplyResources(this.DHStatsToday, "DHStatsToday");
		this.DHStatsToday.Name = "DHStatsToday";
		this.DHStatsToday.ShowCallsignsRow = true;
		this.DHStatsToday.ShowCntysRow = true;
		this.DHStatsToday.ShowContinentsRow = true;
		this.DHStatsToday.ShowCountriesRow = true;
		this.DHStatsToday.ShowCQZonesRow = true;
		this.DHStatsToday.ShowGridsquaresRow = true;
		this.DHStatsToday.ShowPeriodRow = true;
		this.DHStatsToday.ShowPrefixesRow = true;
		this.DHStatsToday.ShowStatesRow = true;
		this.DHStatsToday.CellDoubleClick += new System.EventHandler<GALNONIX.Common.MiscLibrary.CellLocation>(this.DHStatsToday_CellDoubleClick);
		this.DHStatsToday.ExpandedChanged += new System.EventHandler<bool>(this.DHStatsToday_ExpandedChanged);
		// 
		// DHStatsYesterday
		// 
		dbStatsCounts3.Bands = 0;
		dbStatsCounts3.Callsigns = 0;
		dbStatsCounts3.Cntys = 0;
		dbStatsCounts3.Continents = 0;
		dbStatsCounts3.Countries = 0;
		dbStatsCounts3.CQNames = 0;
		dbStatsCounts3.Cqzones = 0;
		dbStatsCounts3.Gridsquares = 0;
		dbStatsCounts3.Instances = 0;
		dbStatsCounts3.Modes = 0;
		dbStatsCounts3.Period = "";
		dbStatsCounts3.Prefixes = 0;
		dbStatsCounts3.Records = 0L;
		dbStatsCounts3.SourceNames = 0;
		dbStatsCounts3.States = 0;
		this.DHStatsYesterday.Data = dbStatsCounts3;
		this.DHStatsYesterday.Expanded = true;
		resources.ApplyResources(this.DHStatsYesterday, "DHStatsYesterday");
		this.DHStatsYesterday.Name = "DHStatsYesterday";
		this.DHStatsYesterday.ShowCallsignsRow = true;
		this.DHStatsYesterday.ShowCntysRow = true;
		this.DHStatsYesterday.ShowContinentsRow = true;
		this.DHStatsYesterday.ShowCountriesRow = true;
		this.DHStatsYesterday.ShowCQZonesRow = true;
		this.DHStatsYesterday.ShowGridsquaresRow = true;
		this.DHStatsYesterday.ShowPeriodRow = true;
		this.DHStatsYesterday.ShowPrefixesRow = true;
		this.DHStatsYesterday.ShowStatesRow = true;
		this.DHStatsYesterday.CellDoubleClick += new System.EventHandler<GALNONIX.Common.MiscLibrary.CellLocation>(this.DHStatsYesterday_CellDoubleClick);
		this.DHStatsYesterday.ExpandedChanged += new System.EventHandler<bool>(this.DHStatsYesterday_ExpandedChanged);
		// 
		// DHStatsFiltered
		// 
		dbStatsCounts4.Bands = 0;
		dbStatsCounts4.Callsigns = 0;
		dbStatsCounts4.Cntys = 0;
		dbStatsCounts4.Continents = 0;
		dbStatsCounts4.Countries = 0;
		dbStatsCounts4.CQNames = 0;
		dbStatsCounts4.Cqzones = 0;
		dbStatsCounts4.Gridsquares = 0;
		dbStatsCounts4.Instances = 0;
		dbStatsCounts4.Modes = 0;
		dbStatsCounts4.Period = "";
		dbStatsCounts4.Prefixes = 0;
		dbStatsCounts4.Records = 0L;
		dbStatsCounts4.SourceNames = 0;
		dbStatsCounts4.States = 0;
		this.DHStatsFiltered.Data = dbStatsCounts4;
		this.DHStatsFiltered.Expanded = true;
		resources.ApplyResources(this.DHStatsFiltered, "DHStatsFiltered");
		this.DHStatsFiltered.Name = "DHStatsFiltered";
		this.DHStatsFiltered.ShowCallsignsRow = true;
		this.DHStatsFiltered.ShowCntysRow = true;
		this.DHStatsFiltered.ShowContinentsRow = true;
		this.DHStatsFiltered.ShowCountriesRow = true;
		this.DHStatsFiltered.ShowCQZonesRow = true;
		this.DHStatsFiltered.ShowGridsquaresRow = true;
		this.DHStatsFiltered.ShowPeriodRow = true;
		this.DHStatsFiltered.ShowPrefixesRow = true;
		this.DHStatsFiltered.ShowStatesRow = true;
		this.DHStatsFiltered.CellDoubleClick += new System.EventHandler<GALNONIX.Common.MiscLibrary.CellLocation>(this.DHStatsFiltered_CellDoubleClick);
		this.DHStatsFiltered.ExpandedChanged += new System.EventHandler<bool>(this.DHStatsFiltered_ExpandedChanged);
		// 
		// LblTitle
		// 
		resources.ApplyResources(this.LblTitle, "LblTitle");
		this.LblTitle.Name = "LblTitle";
		// 
		// Dgv
		// 
		this.Dgv.AllowUserToAddRows = false;
		this.Dgv.AllowUserToDeleteRows = false;
		this.Dgv.AllowUserToOrderColumns = true;
		resources.ApplyResources(this.Dgv, "Dgv");
		this.Dgv.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
		this.Dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.Dgv.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
		dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
		dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.142858F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
		dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
		this.Dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
		this.Dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
		dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.142858F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
		dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
		this.Dgv.DefaultCellStyle = dataGridViewCellStyle2;
		this.Dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
		this.Dgv.EnableHeadersVisualStyles = false;
		this.Dgv.MultiSelect = false;
		this.Dgv.Name = "Dgv";
		this.Dgv.ReadOnly = true;
		this.Dgv.RowHeadersVisible = false;
		this.Dgv.RowTemplate.Height = 31;
		this.Dgv.ShowEditingIcon = false;
		this.Dgv.SelectionChanged += new System.EventHandler(this.Dgv_SelectionChanged);
		// 
		// BwQueryDb
		// 
		this.BwQueryDb.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BwQueryDb_DoWork);
		this.BwQueryDb.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BwQueryDb_RunWorkerCompleted);
		// 
		// FormStatsDialog
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.Dgv);
		this.Controls.Add(this.LblTitle);
		this.Controls.Add(this.FLPanel);
		this.MaximizeBox = false;
		this.Name = "FormStatsDialog";
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormStatsDialog_FormClosing);
		this.Load += new System.EventHandler(this.FormStatsDialog_Load);
		this.Shown += new System.EventHandler(this.FormStatsDialog_Shown);
		this.FLPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.Dgv)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion

	private System.Windows.Forms.FlowLayoutPanel FLPanel = null!;
	private DHStatisticsView DHStatsTotal = null!;
	private DHStatisticsView DHStatsToday = null!;
	private DHStatisticsView DHStatsYesterday = null!;
	private System.Windows.Forms.Label LblTitle = null!;
	private System.Windows.Forms.DataGridView Dgv = null!;
	private System.ComponentModel.BackgroundWorker BwQueryDb = null!;
	private DHStatisticsView DHStatsFiltered = null!;
}
