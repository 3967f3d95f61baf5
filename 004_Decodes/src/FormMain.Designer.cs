using System.Windows.Forms;
using GALNONIX.CommonControls.ComboBoxEx;
using GALNONIX.CommonControls.GroupBoxEx;
using GALNONIX.CommonControls.DemoStatusBar;
using GALNONIX.Common.MessageHub;

namespace Decodes
{
    public partial class FormMain : Form, 
        ISubscriber<EventSettingsChanged>,
        ISubscriber<EventDbConnActionRequired>,
        ISubscriber<EventRefreshMRU>,
        ISubscriber<EventOpenFile>,
        ISubscriber<EventSaveFile>
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Form control definitions
       
        private TableLayoutPanel tableLayoutPanel1;
        private DemoStatusBar StatusBar;
        private MenuStrip MnuStrip;
        private ToolStripMenuItem TsMnuFile;
        private ToolStripMenuItem TsMnuFileSettings;
        private ToolStripSeparator TsMnuFileExitSeparator;
        private ToolStripMenuItem TsMnuFileExit;
        private ToolStripMenuItem TsMnuView;
        private ToolStripMenuItem TsMnuViewRefresh;
        private ToolStripMenuItem TsMnuHelp;
        private ToolStripMenuItem TsMnuHelpFile;
        private ToolStripMenuItem TsMnuHelpAbout;
        private ToolStripMenuItem TsMnuLayout;
        private ToolStripMenuItem TsMnuLayoutReset;
        private ToolStripMenuItem TsMnuViewRecords;
        private ToolStripMenuItem TsMnuViewRecords100;
        private ToolStripMenuItem TsMnuViewRecords200;
        private ToolStripMenuItem TsMnuViewRecords500;
        private ToolStripMenuItem TsMnuViewRecords1000;
        private ToolStripMenuItem TsMnuViewRecords2000;
        private Panel pnlDgv;

        private Panel pnlFilters;
        private Panel pnlSettings;
        private Button button1;
        private ToolStripMenuItem TsMnuLayoutResetDefaultAll;
        private ToolStripMenuItem TsMnuLayoutResetDefaultMin;
        private ToolStripMenuItem minimumColumnsPlusExchangeToolStripMenuItem;
        private ToolStripMenuItem TsMnuLayoutResetDefaultCallOnly;
        private ToolStripMenuItem TsMnuLayoutResetDefaultTriggered;
        private ToolStripMenuItem TsMnuLayoutResetDefaultTriggeredExch;
        private Button button2;
        private Button btnAddRows;
        private GroupBoxEx groupBoxEx2;
        private Button button3;
        private BindingSource decodesDBBindingSource;
        private GroupBoxEx groupBoxEx3;
        private Button button5;
        private ToolStripMenuItem TsMnuFileDatabase;
        private ToolStripMenuItem TsMnuFileDatabaseExport;
        private ToolStripMenuItem TsMnuFileDatabaseBackup;
        private ToolStripMenuItem TsMnuFileDatabaseOpenExportDir;
        private ToolTip toolTip1;
        private ContextMenuStrip CmsHeader;
        private ToolStripMenuItem TsMnuHideColumn;
        private ToolStripMenuItem TsMnuSelectColumns;
        private ToolStripSeparator toolStripSeparator1;
        private ContextMenuStrip CmsCellGroup3;
        private ToolStripMenuItem TsMnuFilterBy;
        private ToolStripMenuItem TsMnuFilterClear;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem TsMnuLookup;
        private ContextMenuStrip CmsCellGroup2;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem TsMnuLayoutResizeColumns;
        private System.ComponentModel.BackgroundWorker BwQueryDb;
        private System.ComponentModel.BackgroundWorker BwStatisticsCounts;
        private ToolStripMenuItem TsMnuViewFilters;
        private ToolStripMenuItem TsMnuFilter;
        private ToolStripMenuItem TsMnuFilterClearBandMode;
        private ToolStripMenuItem TsMnuFilterSave;
        private ToolStripMenuItem TsMnuFilterLoad;
        private ToolStripMenuItem TsMnuFilterManage;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem TsMnuFilterShowOnlyCQ;
        private ToolStripMenuItem TsMnuFilterHideB4;
        private ToolStripMenuItem TsMnuLayoutLoad;
        private ToolStripMenuItem TsMnuLayoutSave;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem TsMnuFilterClearHidden;
        private ToolStripMenuItem TsMnuFilterClearHiddenSources;
        private ToolStripMenuItem TsMnuFilterClearHiddenDXCCs;
        private ToolStripMenuItem TsMnuFilterManageHidden;
        private ToolStripMenuItem TsMnuFilterManageHiddenSources;
        private ToolStripMenuItem TsMnuFilterManageHiddenDXCCs;
        private ToolStripMenuItem TsMnuFilterHideNotLotw;
        private ToolStripMenuItem TsMnuFilterHideNotEqsl;
        private ToolStripMenuItem TsMnuLayoutManage;
        private ToolStripMenuItem TsMnuFilterShowOnlyAlerts;
        private ToolStripMenuItem TsMnuViewClear;
        private ToolStripMenuItem TsMnuViewStatistics;
        private ToolStripMenuItem TsMnuFilterJTAlertEnabled;
        private ToolStripMenuItem TsMnuFilterClearHiddenStates;
        private ToolStripMenuItem TsMnuFilterManageHiddenStates;
        private ToolStripMenuItem TSMnuFilterFullStatus;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem TsMnuFilterHideIgnored;
        private ContextMenuStrip CmsCellFilterAndHide;
        private ToolStripMenuItem TsMnuFHFilterBy;
        private ToolStripMenuItem TsMnuFHFilterClear;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem TsMnuFHHideBy;
        private ToolStripMenuItem TsMnuFHHideClear;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem TsMnuFHClipboard;
        private ToolStripMenuItem TsMnuFHBrowser;
        private ToolStripMenuItem TsMnuFilterClearCallsignLocation;
        private ToolStripMenuItem TsMnuFHHideManage;
        private ToolStripMenuItem TsMnuFilterClearHiddenCalls;
        private ToolStripMenuItem TsMnuFilterManageHiddenCalls;
        private ToolStripMenuItem TsMnuFHTextMessage;
        private ToolStripMenuItem TsMnuFilterClearHiddenConts;
        private ToolStripMenuItem TsMnuFilterManageHiddenConts;
        private ToolStripSeparator toolStripSeparator7;
        private Button button4;
        private DataGridView Dgv;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterMode;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterBand;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterSource;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterCQ;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterCallsign;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterDxccName;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterCqZone;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterStateCode;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterCont;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterPrefix;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterGrid;
        private GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx CboFilterItuZone;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel3;
        #endregion
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlDgv = new System.Windows.Forms.Panel();
            this.Dgv = new System.Windows.Forms.DataGridView();
            this.pnlFilters = new System.Windows.Forms.Panel();
            this.groupBoxEx2 = new GALNONIX.CommonControls.GroupBoxEx.GroupBoxEx();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.CboFilterBand = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.CboFilterMode = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.CboFilterSource = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.CboFilterCQ = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.groupBoxEx3 = new GALNONIX.CommonControls.GroupBoxEx.GroupBoxEx();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.CboFilterCallsign = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.CboFilterDxccName = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.CboFilterPrefix = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.CboFilterCqZone = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.CboFilterStateCode = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.CboFilterGrid = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.CboFilterCont = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.CboFilterItuZone = new GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.button5 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btnAddRows = new System.Windows.Forms.Button();
            this.MnuStrip = new System.Windows.Forms.MenuStrip();
            this.TsMnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFileSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFileDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFileDatabaseExport = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFileDatabaseBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFileDatabaseOpenExportDir = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFileExitSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuLayoutResizeColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuLayoutReset = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuLayoutResetDefaultAll = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuLayoutResetDefaultMin = new System.Windows.Forms.ToolStripMenuItem();
            this.minimumColumnsPlusExchangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuLayoutResetDefaultCallOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuLayoutResetDefaultTriggered = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuLayoutResetDefaultTriggeredExch = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuLayoutLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuLayoutSave = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuLayoutManage = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.TSMnuFilterFullStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuFilterClearBandMode = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterClearCallsignLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuFilterClearHidden = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterClearHiddenSources = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterClearHiddenDXCCs = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterClearHiddenStates = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterClearHiddenConts = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterClearHiddenCalls = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterManageHidden = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterManageHiddenSources = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterManageHiddenDXCCs = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterManageHiddenStates = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterManageHiddenConts = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterManageHiddenCalls = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuFilterShowOnlyCQ = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterShowOnlyAlerts = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterHideB4 = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterHideIgnored = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterHideNotLotw = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterHideNotEqsl = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuFilterJTAlertEnabled = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuFilterLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterSave = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterManage = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuViewClear = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuViewRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuViewFilters = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuViewStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuViewRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuViewRecords100 = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuViewRecords200 = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuViewRecords500 = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuViewRecords1000 = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuViewRecords2000 = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuHelpFile = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.BwQueryDb = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.CmsHeader = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsMnuHideColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuSelectColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.CmsCellGroup3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsMnuFilterBy = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFilterClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuLookup = new System.Windows.Forms.ToolStripMenuItem();
            this.CmsCellGroup2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.BwStatisticsCounts = new System.ComponentModel.BackgroundWorker();
            this.CmsCellFilterAndHide = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsMnuFHFilterBy = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFHFilterClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuFHHideBy = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFHHideClear = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFHHideManage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.TsMnuFHClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFHBrowser = new System.Windows.Forms.ToolStripMenuItem();
            this.TsMnuFHTextMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusBar = new GALNONIX.CommonControls.DemoStatusBar.DemoStatusBar();
            this.decodesDBBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlDgv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Dgv)).BeginInit();
            this.pnlFilters.SuspendLayout();
            this.groupBoxEx2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.groupBoxEx3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.pnlSettings.SuspendLayout();
            this.MnuStrip.SuspendLayout();
            this.CmsHeader.SuspendLayout();
            this.CmsCellGroup3.SuspendLayout();
            this.CmsCellGroup2.SuspendLayout();
            this.CmsCellFilterAndHide.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.decodesDBBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.Controls.Add(this.pnlDgv, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlFilters, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlSettings, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pnlDgv
            // 
            resources.ApplyResources(this.pnlDgv, "pnlDgv");
            this.pnlDgv.BackColor = System.Drawing.SystemColors.Control;
            this.pnlDgv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDgv.Controls.Add(this.Dgv);
            this.pnlDgv.Name = "pnlDgv";
            // 
            // Dgv
            // 
            this.Dgv.AllowUserToAddRows = false;
            this.Dgv.AllowUserToDeleteRows = false;
            this.Dgv.AllowUserToOrderColumns = true;
            this.Dgv.AllowUserToResizeRows = false;
            resources.ApplyResources(this.Dgv, "Dgv");
            this.Dgv.BackgroundColor = System.Drawing.SystemColors.Window;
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
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.142858F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Dgv.DefaultCellStyle = dataGridViewCellStyle4;
            this.Dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.Dgv.EnableHeadersVisualStyles = false;
            this.Dgv.MultiSelect = false;
            this.Dgv.Name = "Dgv";
            this.Dgv.ReadOnly = true;
            this.Dgv.RowHeadersVisible = false;
            this.Dgv.RowTemplate.Height = 21;
            this.Dgv.RowTemplate.ReadOnly = true;
            this.Dgv.ShowCellErrors = false;
            this.Dgv.ShowEditingIcon = false;
            this.Dgv.ShowRowErrors = false;
            this.Dgv.DataSourceChanged += new System.EventHandler(this.Dgv_DataSourceChanged);
            this.Dgv.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Dgv_CellClick);
            this.Dgv.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.Dgv_CellContextMenuStripNeeded);
            this.Dgv.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Dgv_CellDoubleClick);
            this.Dgv.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Dgv_CellPainting);
            this.Dgv.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.Dgv_ColumnAdded);
            this.Dgv.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.Dgv_ColumnDisplayIndexChanged);
            this.Dgv.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.Dgv_ColumnWidthChanged);
            this.Dgv.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.Dgv_DataBindingComplete);
            this.Dgv.SelectionChanged += new System.EventHandler(this.Dgv_SelectionChanged);
            this.Dgv.Validated += new System.EventHandler(this.Dgv_Validated);
            // 
            // pnlFilters
            // 
            resources.ApplyResources(this.pnlFilters, "pnlFilters");
            this.pnlFilters.BackColor = System.Drawing.SystemColors.Control;
            this.pnlFilters.Controls.Add(this.groupBoxEx2);
            this.pnlFilters.Controls.Add(this.groupBoxEx3);
            this.pnlFilters.Name = "pnlFilters";
            // 
            // groupBoxEx2
            // 
            this.groupBoxEx2.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.groupBoxEx2.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.groupBoxEx2, "groupBoxEx2");
            this.groupBoxEx2.Name = "groupBoxEx2";
            this.groupBoxEx2.TabStop = false;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.CboFilterBand, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.CboFilterMode, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.CboFilterSource, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.CboFilterCQ, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // CboFilterBand
            // 
            this.CboFilterBand.CharacterCount = 5;
            this.CboFilterBand.DataSource = null;
            resources.ApplyResources(this.CboFilterBand, "CboFilterBand");
            this.CboFilterBand.Name = "CboFilterBand";
            this.CboFilterBand.SelectedIndex = -1;
            this.CboFilterBand.SelectedItem = null;
            this.CboFilterBand.Sorted = false;
            this.CboFilterBand.TabStop = false;
            this.CboFilterBand.SelectionCleared += new System.EventHandler(this.CboFilterBand_SelectionCleared);
            this.CboFilterBand.SelectionChangeCommitted += new System.EventHandler(this.CboFilterBand_SelectionChangeCommitted);
            // 
            // CboFilterMode
            // 
            this.CboFilterMode.BackColor = System.Drawing.SystemColors.Control;
            this.CboFilterMode.CharacterCount = 5;
            this.CboFilterMode.DataSource = null;
            resources.ApplyResources(this.CboFilterMode, "CboFilterMode");
            this.CboFilterMode.Name = "CboFilterMode";
            this.CboFilterMode.SelectedIndex = -1;
            this.CboFilterMode.SelectedItem = null;
            this.CboFilterMode.Sorted = false;
            this.CboFilterMode.TabStop = false;
            this.CboFilterMode.SelectionCleared += new System.EventHandler(this.CboFilterMode_SelectionCleared);
            this.CboFilterMode.SelectionChangeCommitted += new System.EventHandler(this.CboFilterMode_SelectionChangeCommitted);
            // 
            // CboFilterSource
            // 
            this.CboFilterSource.CharacterCount = 5;
            this.CboFilterSource.DataSource = null;
            resources.ApplyResources(this.CboFilterSource, "CboFilterSource");
            this.CboFilterSource.Name = "CboFilterSource";
            this.CboFilterSource.SelectedIndex = -1;
            this.CboFilterSource.SelectedItem = null;
            this.CboFilterSource.Sorted = false;
            this.CboFilterSource.TabStop = false;
            this.CboFilterSource.SelectionCleared += new System.EventHandler(this.CboFilterInstanceName_SelectionCleared);
            this.CboFilterSource.SelectionChangeCommitted += new System.EventHandler(this.CboFilterInstanceName_SelectionChangeCommitted);
            // 
            // CboFilterCQ
            // 
            this.CboFilterCQ.CharacterCount = 4;
            this.CboFilterCQ.DataSource = null;
            resources.ApplyResources(this.CboFilterCQ, "CboFilterCQ");
            this.CboFilterCQ.Name = "CboFilterCQ";
            this.CboFilterCQ.SelectedIndex = -1;
            this.CboFilterCQ.SelectedItem = null;
            this.CboFilterCQ.Sorted = false;
            this.CboFilterCQ.SelectionCleared += new System.EventHandler(this.CboFilterCQ_SelectionCleared);
            this.CboFilterCQ.SelectionChangeCommitted += new System.EventHandler(this.CboFilterCQ_SelectionChangeCommitted);
            // 
            // groupBoxEx3
            // 
            this.groupBoxEx3.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.groupBoxEx3.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.groupBoxEx3, "groupBoxEx3");
            this.groupBoxEx3.Name = "groupBoxEx3";
            this.groupBoxEx3.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.CboFilterCallsign, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.CboFilterDxccName, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.CboFilterPrefix, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.CboFilterCqZone, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.CboFilterStateCode, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.CboFilterGrid, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.CboFilterCont, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.CboFilterItuZone, 2, 2);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // CboFilterCallsign
            // 
            this.CboFilterCallsign.CharacterCount = 10;
            this.CboFilterCallsign.DataSource = null;
            resources.ApplyResources(this.CboFilterCallsign, "CboFilterCallsign");
            this.CboFilterCallsign.Name = "CboFilterCallsign";
            this.CboFilterCallsign.SelectedIndex = -1;
            this.CboFilterCallsign.SelectedItem = null;
            this.CboFilterCallsign.Sorted = false;
            this.CboFilterCallsign.TabStop = false;
            this.CboFilterCallsign.SelectionCleared += new System.EventHandler(this.CboFilterCallsign_SelectionCleared);
            this.CboFilterCallsign.SelectionChangeCommitted += new System.EventHandler(this.CboFilterCallsign_SelectionChangeCommitted);
            // 
            // CboFilterDxccName
            // 
            this.CboFilterDxccName.CharacterCount = 16;
            this.CboFilterDxccName.DataSource = null;
            resources.ApplyResources(this.CboFilterDxccName, "CboFilterDxccName");
            this.CboFilterDxccName.Name = "CboFilterDxccName";
            this.CboFilterDxccName.SelectedIndex = -1;
            this.CboFilterDxccName.SelectedItem = null;
            this.CboFilterDxccName.Sorted = false;
            this.CboFilterDxccName.TabStop = false;
            this.CboFilterDxccName.SelectionCleared += new System.EventHandler(this.CboFilterDxccName_SelectionCleared);
            this.CboFilterDxccName.SelectionChangeCommitted += new System.EventHandler(this.CboFilterDxccName_SelectionChangeCommitted);
            // 
            // CboFilterPrefix
            // 
            this.CboFilterPrefix.CharacterCount = 4;
            this.CboFilterPrefix.DataSource = null;
            resources.ApplyResources(this.CboFilterPrefix, "CboFilterPrefix");
            this.CboFilterPrefix.Name = "CboFilterPrefix";
            this.CboFilterPrefix.SelectedIndex = -1;
            this.CboFilterPrefix.SelectedItem = null;
            this.CboFilterPrefix.Sorted = false;
            this.CboFilterPrefix.TabStop = false;
            this.CboFilterPrefix.SelectionCleared += new System.EventHandler(this.CboFilterPrefix_SelectionCleared);
            this.CboFilterPrefix.SelectionChangeCommitted += new System.EventHandler(this.CboFilterPrefix_SelectionChangeCommitted);
            // 
            // CboFilterCqZone
            // 
            this.CboFilterCqZone.CharacterCount = 2;
            this.CboFilterCqZone.DataSource = null;
            resources.ApplyResources(this.CboFilterCqZone, "CboFilterCqZone");
            this.CboFilterCqZone.Name = "CboFilterCqZone";
            this.CboFilterCqZone.SelectedIndex = -1;
            this.CboFilterCqZone.SelectedItem = null;
            this.CboFilterCqZone.Sorted = false;
            this.CboFilterCqZone.TabStop = false;
            this.CboFilterCqZone.SelectionCleared += new System.EventHandler(this.CboFilterCqZone_SelectionCleared);
            this.CboFilterCqZone.SelectionChangeCommitted += new System.EventHandler(this.CboFilterCqZone_SelectionChangeCommitted);
            // 
            // CboFilterStateCode
            // 
            this.CboFilterStateCode.CharacterCount = 16;
            this.CboFilterStateCode.DataSource = null;
            resources.ApplyResources(this.CboFilterStateCode, "CboFilterStateCode");
            this.CboFilterStateCode.Name = "CboFilterStateCode";
            this.CboFilterStateCode.SelectedIndex = -1;
            this.CboFilterStateCode.SelectedItem = null;
            this.CboFilterStateCode.Sorted = false;
            this.CboFilterStateCode.TabStop = false;
            this.CboFilterStateCode.SelectionCleared += new System.EventHandler(this.CboFilterStateCode_SelectionCleared);
            this.CboFilterStateCode.SelectionChangeCommitted += new System.EventHandler(this.CboFilterStateCode_SelectionChangeCommitted);
            // 
            // CboFilterGrid
            // 
            this.CboFilterGrid.CharacterCount = 4;
            this.CboFilterGrid.DataSource = null;
            resources.ApplyResources(this.CboFilterGrid, "CboFilterGrid");
            this.CboFilterGrid.Name = "CboFilterGrid";
            this.CboFilterGrid.SelectedIndex = -1;
            this.CboFilterGrid.SelectedItem = null;
            this.CboFilterGrid.Sorted = false;
            this.CboFilterGrid.TabStop = false;
            this.CboFilterGrid.SelectionCleared += new System.EventHandler(this.CboFilterGrid_SelectionCleared);
            this.CboFilterGrid.SelectionChangeCommitted += new System.EventHandler(this.CboFilterGrid_SelectionChangeCommitted);
            // 
            // CboFilterCont
            // 
            this.CboFilterCont.CharacterCount = 2;
            this.CboFilterCont.DataSource = null;
            resources.ApplyResources(this.CboFilterCont, "CboFilterCont");
            this.CboFilterCont.Name = "CboFilterCont";
            this.CboFilterCont.SelectedIndex = -1;
            this.CboFilterCont.SelectedItem = null;
            this.CboFilterCont.Sorted = false;
            this.CboFilterCont.TabStop = false;
            this.CboFilterCont.SelectionCleared += new System.EventHandler(this.CboFilterContinent_SelectionCleared);
            this.CboFilterCont.SelectionChangeCommitted += new System.EventHandler(this.CboFilterContinent_SelectionChangeCommitted);
            // 
            // CboFilterItuZone
            // 
            this.CboFilterItuZone.CharacterCount = 2;
            this.CboFilterItuZone.DataSource = null;
            resources.ApplyResources(this.CboFilterItuZone, "CboFilterItuZone");
            this.CboFilterItuZone.Name = "CboFilterItuZone";
            this.CboFilterItuZone.SelectedIndex = -1;
            this.CboFilterItuZone.SelectedItem = null;
            this.CboFilterItuZone.Sorted = false;
            this.CboFilterItuZone.TabStop = false;
            this.CboFilterItuZone.SelectionCleared += new System.EventHandler(this.CboFilterItuZone_SelectionCleared);
            this.CboFilterItuZone.SelectionChangeCommitted += new System.EventHandler(this.CboFilterItuZone_SelectionChangeCommitted);
            // 
            // pnlSettings
            // 
            resources.ApplyResources(this.pnlSettings, "pnlSettings");
            this.pnlSettings.Controls.Add(this.button5);
            this.pnlSettings.Controls.Add(this.button1);
            this.pnlSettings.Controls.Add(this.button4);
            this.pnlSettings.Controls.Add(this.button3);
            this.pnlSettings.Controls.Add(this.button2);
            this.pnlSettings.Controls.Add(this.btnAddRows);
            this.pnlSettings.Name = "pnlSettings";
            // 
            // button5
            // 
            resources.ApplyResources(this.button5, "button5");
            this.button5.Name = "button5";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.Button5_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.Button4_Click);
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.Button3_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.Button2_Click);
            // 
            // btnAddRows
            // 
            resources.ApplyResources(this.btnAddRows, "btnAddRows");
            this.btnAddRows.Name = "btnAddRows";
            this.btnAddRows.UseVisualStyleBackColor = true;
            this.btnAddRows.Click += new System.EventHandler(this.BtnAddRows_Click);
            // 
            // MnuStrip
            // 
            this.MnuStrip.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.MnuStrip.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.MnuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuFile,
            this.TsMnuLayout,
            this.TsMnuFilter,
            this.TsMnuView,
            this.TsMnuHelp});
            resources.ApplyResources(this.MnuStrip, "MnuStrip");
            this.MnuStrip.Name = "MnuStrip";
            // 
            // TsMnuFile
            // 
            this.TsMnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuFileSettings,
            this.TsMnuFileDatabase,
            this.TsMnuFileExitSeparator,
            this.TsMnuFileExit});
            this.TsMnuFile.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.TsMnuFile.Name = "TsMnuFile";
            resources.ApplyResources(this.TsMnuFile, "TsMnuFile");
            // 
            // TsMnuFileSettings
            // 
            this.TsMnuFileSettings.Name = "TsMnuFileSettings";
            resources.ApplyResources(this.TsMnuFileSettings, "TsMnuFileSettings");
            this.TsMnuFileSettings.Click += new System.EventHandler(this.TsMnuFileSettings_Click);
            // 
            // TsMnuFileDatabase
            // 
            this.TsMnuFileDatabase.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuFileDatabaseExport,
            this.TsMnuFileDatabaseBackup,
            this.TsMnuFileDatabaseOpenExportDir});
            this.TsMnuFileDatabase.Name = "TsMnuFileDatabase";
            resources.ApplyResources(this.TsMnuFileDatabase, "TsMnuFileDatabase");
            // 
            // TsMnuFileDatabaseExport
            // 
            this.TsMnuFileDatabaseExport.Name = "TsMnuFileDatabaseExport";
            resources.ApplyResources(this.TsMnuFileDatabaseExport, "TsMnuFileDatabaseExport");
            this.TsMnuFileDatabaseExport.Click += new System.EventHandler(this.TsMnuFileDatabaseExport_Click);
            // 
            // TsMnuFileDatabaseBackup
            // 
            this.TsMnuFileDatabaseBackup.Name = "TsMnuFileDatabaseBackup";
            resources.ApplyResources(this.TsMnuFileDatabaseBackup, "TsMnuFileDatabaseBackup");
            this.TsMnuFileDatabaseBackup.Click += new System.EventHandler(this.TsMnuFileDatabaseBackup_Click);
            // 
            // TsMnuFileDatabaseOpenExportDir
            // 
            this.TsMnuFileDatabaseOpenExportDir.Name = "TsMnuFileDatabaseOpenExportDir";
            resources.ApplyResources(this.TsMnuFileDatabaseOpenExportDir, "TsMnuFileDatabaseOpenExportDir");
            this.TsMnuFileDatabaseOpenExportDir.Click += new System.EventHandler(this.TsMnuFileDatabaseOpenExportDir_Click);
            // 
            // TsMnuFileExitSeparator
            // 
            this.TsMnuFileExitSeparator.Name = "TsMnuFileExitSeparator";
            resources.ApplyResources(this.TsMnuFileExitSeparator, "TsMnuFileExitSeparator");
            // 
            // TsMnuFileExit
            // 
            this.TsMnuFileExit.Name = "TsMnuFileExit";
            resources.ApplyResources(this.TsMnuFileExit, "TsMnuFileExit");
            this.TsMnuFileExit.Click += new System.EventHandler(this.TsMnuFileExit_Click);
            // 
            // TsMnuLayout
            // 
            this.TsMnuLayout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuLayoutResizeColumns,
            this.toolStripSeparator1,
            this.TsMnuLayoutReset,
            this.TsMnuLayoutLoad,
            this.TsMnuLayoutSave,
            this.TsMnuLayoutManage});
            this.TsMnuLayout.Name = "TsMnuLayout";
            resources.ApplyResources(this.TsMnuLayout, "TsMnuLayout");
            // 
            // TsMnuLayoutResizeColumns
            // 
            this.TsMnuLayoutResizeColumns.Name = "TsMnuLayoutResizeColumns";
            resources.ApplyResources(this.TsMnuLayoutResizeColumns, "TsMnuLayoutResizeColumns");
            this.TsMnuLayoutResizeColumns.Click += new System.EventHandler(this.TsMnuLayoutResizeColumns_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // TsMnuLayoutReset
            // 
            this.TsMnuLayoutReset.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuLayoutResetDefaultAll,
            this.TsMnuLayoutResetDefaultMin,
            this.minimumColumnsPlusExchangeToolStripMenuItem,
            this.TsMnuLayoutResetDefaultCallOnly,
            this.TsMnuLayoutResetDefaultTriggered,
            this.TsMnuLayoutResetDefaultTriggeredExch});
            this.TsMnuLayoutReset.Name = "TsMnuLayoutReset";
            resources.ApplyResources(this.TsMnuLayoutReset, "TsMnuLayoutReset");
            // 
            // TsMnuLayoutResetDefaultAll
            // 
            this.TsMnuLayoutResetDefaultAll.Name = "TsMnuLayoutResetDefaultAll";
            resources.ApplyResources(this.TsMnuLayoutResetDefaultAll, "TsMnuLayoutResetDefaultAll");
            this.TsMnuLayoutResetDefaultAll.Click += new System.EventHandler(this.TsMnuLayoutResetDefaultAll_Click);
            // 
            // TsMnuLayoutResetDefaultMin
            // 
            this.TsMnuLayoutResetDefaultMin.Name = "TsMnuLayoutResetDefaultMin";
            resources.ApplyResources(this.TsMnuLayoutResetDefaultMin, "TsMnuLayoutResetDefaultMin");
            this.TsMnuLayoutResetDefaultMin.Click += new System.EventHandler(this.TsMnuLayoutResetDefaultMin_Click);
            // 
            // minimumColumnsPlusExchangeToolStripMenuItem
            // 
            this.minimumColumnsPlusExchangeToolStripMenuItem.Name = "minimumColumnsPlusExchangeToolStripMenuItem";
            resources.ApplyResources(this.minimumColumnsPlusExchangeToolStripMenuItem, "minimumColumnsPlusExchangeToolStripMenuItem");
            this.minimumColumnsPlusExchangeToolStripMenuItem.Click += new System.EventHandler(this.TsMnuLayoutResetDefaultMinExch_Click);
            // 
            // TsMnuLayoutResetDefaultCallOnly
            // 
            this.TsMnuLayoutResetDefaultCallOnly.Name = "TsMnuLayoutResetDefaultCallOnly";
            resources.ApplyResources(this.TsMnuLayoutResetDefaultCallOnly, "TsMnuLayoutResetDefaultCallOnly");
            this.TsMnuLayoutResetDefaultCallOnly.Click += new System.EventHandler(this.TsMnuLayoutResetDefaultCallOnly_Click);
            // 
            // TsMnuLayoutResetDefaultTriggered
            // 
            this.TsMnuLayoutResetDefaultTriggered.Name = "TsMnuLayoutResetDefaultTriggered";
            resources.ApplyResources(this.TsMnuLayoutResetDefaultTriggered, "TsMnuLayoutResetDefaultTriggered");
            this.TsMnuLayoutResetDefaultTriggered.Click += new System.EventHandler(this.TsMnuLayoutResetDefaultTriggered_Click);
            // 
            // TsMnuLayoutResetDefaultTriggeredExch
            // 
            this.TsMnuLayoutResetDefaultTriggeredExch.Name = "TsMnuLayoutResetDefaultTriggeredExch";
            resources.ApplyResources(this.TsMnuLayoutResetDefaultTriggeredExch, "TsMnuLayoutResetDefaultTriggeredExch");
            this.TsMnuLayoutResetDefaultTriggeredExch.Click += new System.EventHandler(this.TsMnuLayoutResetDefaultTriggeredExch_Click);
            // 
            // TsMnuLayoutLoad
            // 
            this.TsMnuLayoutLoad.Name = "TsMnuLayoutLoad";
            resources.ApplyResources(this.TsMnuLayoutLoad, "TsMnuLayoutLoad");
            this.TsMnuLayoutLoad.Click += new System.EventHandler(this.TsMnuLayoutLoad_Click);
            // 
            // TsMnuLayoutSave
            // 
            this.TsMnuLayoutSave.Name = "TsMnuLayoutSave";
            resources.ApplyResources(this.TsMnuLayoutSave, "TsMnuLayoutSave");
            this.TsMnuLayoutSave.Click += new System.EventHandler(this.TsMnuLayoutSave_Click);
            // 
            // TsMnuLayoutManage
            // 
            this.TsMnuLayoutManage.Name = "TsMnuLayoutManage";
            resources.ApplyResources(this.TsMnuLayoutManage, "TsMnuLayoutManage");
            this.TsMnuLayoutManage.Click += new System.EventHandler(this.TsMnuLayoutManage_Click);
            // 
            // TsMnuFilter
            // 
            this.TsMnuFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSMnuFilterFullStatus,
            this.toolStripSeparator6,
            this.TsMnuFilterClearBandMode,
            this.TsMnuFilterClearCallsignLocation,
            this.toolStripSeparator3,
            this.TsMnuFilterClearHidden,
            this.TsMnuFilterManageHidden,
            this.toolStripSeparator9,
            this.TsMnuFilterShowOnlyCQ,
            this.TsMnuFilterShowOnlyAlerts,
            this.TsMnuFilterHideB4,
            this.TsMnuFilterHideIgnored,
            this.TsMnuFilterHideNotLotw,
            this.TsMnuFilterHideNotEqsl,
            this.toolStripSeparator4,
            this.TsMnuFilterJTAlertEnabled,
            this.toolStripSeparator5,
            this.TsMnuFilterLoad,
            this.TsMnuFilterSave,
            this.TsMnuFilterManage});
            this.TsMnuFilter.Name = "TsMnuFilter";
            resources.ApplyResources(this.TsMnuFilter, "TsMnuFilter");
            // 
            // TSMnuFilterFullStatus
            // 
            resources.ApplyResources(this.TSMnuFilterFullStatus, "TSMnuFilterFullStatus");
            this.TSMnuFilterFullStatus.Name = "TSMnuFilterFullStatus";
            this.TSMnuFilterFullStatus.Click += new System.EventHandler(this.TSMnuFilterFullStatus_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // TsMnuFilterClearBandMode
            // 
            this.TsMnuFilterClearBandMode.Name = "TsMnuFilterClearBandMode";
            resources.ApplyResources(this.TsMnuFilterClearBandMode, "TsMnuFilterClearBandMode");
            this.TsMnuFilterClearBandMode.Click += new System.EventHandler(this.TsMnuFilterClearBandMode_Click);
            // 
            // TsMnuFilterClearCallsignLocation
            // 
            this.TsMnuFilterClearCallsignLocation.Name = "TsMnuFilterClearCallsignLocation";
            resources.ApplyResources(this.TsMnuFilterClearCallsignLocation, "TsMnuFilterClearCallsignLocation");
            this.TsMnuFilterClearCallsignLocation.Click += new System.EventHandler(this.TsMnuFilterClearCallsignLocation_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // TsMnuFilterClearHidden
            // 
            this.TsMnuFilterClearHidden.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuFilterClearHiddenSources,
            this.TsMnuFilterClearHiddenDXCCs,
            this.TsMnuFilterClearHiddenStates,
            this.TsMnuFilterClearHiddenConts,
            this.TsMnuFilterClearHiddenCalls});
            this.TsMnuFilterClearHidden.Name = "TsMnuFilterClearHidden";
            resources.ApplyResources(this.TsMnuFilterClearHidden, "TsMnuFilterClearHidden");
            // 
            // TsMnuFilterClearHiddenSources
            // 
            this.TsMnuFilterClearHiddenSources.Name = "TsMnuFilterClearHiddenSources";
            resources.ApplyResources(this.TsMnuFilterClearHiddenSources, "TsMnuFilterClearHiddenSources");
            this.TsMnuFilterClearHiddenSources.Click += new System.EventHandler(this.TsMnuFilterClearHiddenSources_Click);
            // 
            // TsMnuFilterClearHiddenDXCCs
            // 
            this.TsMnuFilterClearHiddenDXCCs.Name = "TsMnuFilterClearHiddenDXCCs";
            resources.ApplyResources(this.TsMnuFilterClearHiddenDXCCs, "TsMnuFilterClearHiddenDXCCs");
            this.TsMnuFilterClearHiddenDXCCs.Click += new System.EventHandler(this.TsMnuFilterClearHiddenDXCCs_Click);
            // 
            // TsMnuFilterClearHiddenStates
            // 
            this.TsMnuFilterClearHiddenStates.Name = "TsMnuFilterClearHiddenStates";
            resources.ApplyResources(this.TsMnuFilterClearHiddenStates, "TsMnuFilterClearHiddenStates");
            this.TsMnuFilterClearHiddenStates.Click += new System.EventHandler(this.TsMnuFilterClearHiddenStates_Click);
            // 
            // TsMnuFilterClearHiddenConts
            // 
            this.TsMnuFilterClearHiddenConts.Name = "TsMnuFilterClearHiddenConts";
            resources.ApplyResources(this.TsMnuFilterClearHiddenConts, "TsMnuFilterClearHiddenConts");
            this.TsMnuFilterClearHiddenConts.Click += new System.EventHandler(this.TsMnuFilterClearHiddenConts_Click);
            // 
            // TsMnuFilterClearHiddenCalls
            // 
            this.TsMnuFilterClearHiddenCalls.Name = "TsMnuFilterClearHiddenCalls";
            resources.ApplyResources(this.TsMnuFilterClearHiddenCalls, "TsMnuFilterClearHiddenCalls");
            this.TsMnuFilterClearHiddenCalls.Click += new System.EventHandler(this.TsMnuFilterClearHiddenCalls_Click);
            // 
            // TsMnuFilterManageHidden
            // 
            this.TsMnuFilterManageHidden.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuFilterManageHiddenSources,
            this.TsMnuFilterManageHiddenDXCCs,
            this.TsMnuFilterManageHiddenStates,
            this.TsMnuFilterManageHiddenConts,
            this.TsMnuFilterManageHiddenCalls});
            this.TsMnuFilterManageHidden.Name = "TsMnuFilterManageHidden";
            resources.ApplyResources(this.TsMnuFilterManageHidden, "TsMnuFilterManageHidden");
            // 
            // TsMnuFilterManageHiddenSources
            // 
            this.TsMnuFilterManageHiddenSources.Name = "TsMnuFilterManageHiddenSources";
            resources.ApplyResources(this.TsMnuFilterManageHiddenSources, "TsMnuFilterManageHiddenSources");
            this.TsMnuFilterManageHiddenSources.Click += new System.EventHandler(this.TsMnuFilterManageHiddenSources_Click);
            // 
            // TsMnuFilterManageHiddenDXCCs
            // 
            this.TsMnuFilterManageHiddenDXCCs.Name = "TsMnuFilterManageHiddenDXCCs";
            resources.ApplyResources(this.TsMnuFilterManageHiddenDXCCs, "TsMnuFilterManageHiddenDXCCs");
            this.TsMnuFilterManageHiddenDXCCs.Click += new System.EventHandler(this.TsMnuFilterManageHiddenDXCCs_Click);
            // 
            // TsMnuFilterManageHiddenStates
            // 
            this.TsMnuFilterManageHiddenStates.Name = "TsMnuFilterManageHiddenStates";
            resources.ApplyResources(this.TsMnuFilterManageHiddenStates, "TsMnuFilterManageHiddenStates");
            this.TsMnuFilterManageHiddenStates.Click += new System.EventHandler(this.TsMnuFilterManageHiddenStates_Click);
            // 
            // TsMnuFilterManageHiddenConts
            // 
            this.TsMnuFilterManageHiddenConts.Name = "TsMnuFilterManageHiddenConts";
            resources.ApplyResources(this.TsMnuFilterManageHiddenConts, "TsMnuFilterManageHiddenConts");
            this.TsMnuFilterManageHiddenConts.Click += new System.EventHandler(this.TsMnuFilterManageHiddenConts_Click);
            // 
            // TsMnuFilterManageHiddenCalls
            // 
            this.TsMnuFilterManageHiddenCalls.Name = "TsMnuFilterManageHiddenCalls";
            resources.ApplyResources(this.TsMnuFilterManageHiddenCalls, "TsMnuFilterManageHiddenCalls");
            this.TsMnuFilterManageHiddenCalls.Click += new System.EventHandler(this.TsMnuFilterManageHiddenCalls_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // TsMnuFilterShowOnlyCQ
            // 
            this.TsMnuFilterShowOnlyCQ.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuFilterShowOnlyCQ, "TsMnuFilterShowOnlyCQ");
            this.TsMnuFilterShowOnlyCQ.Name = "TsMnuFilterShowOnlyCQ";
            this.TsMnuFilterShowOnlyCQ.Click += new System.EventHandler(this.TsMnuFilterShowOnlyCq_Click);
            // 
            // TsMnuFilterShowOnlyAlerts
            // 
            this.TsMnuFilterShowOnlyAlerts.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuFilterShowOnlyAlerts, "TsMnuFilterShowOnlyAlerts");
            this.TsMnuFilterShowOnlyAlerts.Name = "TsMnuFilterShowOnlyAlerts";
            this.TsMnuFilterShowOnlyAlerts.Click += new System.EventHandler(this.TsMnuFilterShowOnlyAlerts_Click);
            // 
            // TsMnuFilterHideB4
            // 
            this.TsMnuFilterHideB4.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuFilterHideB4, "TsMnuFilterHideB4");
            this.TsMnuFilterHideB4.Name = "TsMnuFilterHideB4";
            this.TsMnuFilterHideB4.Click += new System.EventHandler(this.TsMnuFilterHideB4_Click);
            // 
            // TsMnuFilterHideIgnored
            // 
            this.TsMnuFilterHideIgnored.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuFilterHideIgnored, "TsMnuFilterHideIgnored");
            this.TsMnuFilterHideIgnored.Name = "TsMnuFilterHideIgnored";
            this.TsMnuFilterHideIgnored.Click += new System.EventHandler(this.TsMnuFilterHideIgnored_Click);
            // 
            // TsMnuFilterHideNotLotw
            // 
            this.TsMnuFilterHideNotLotw.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuFilterHideNotLotw, "TsMnuFilterHideNotLotw");
            this.TsMnuFilterHideNotLotw.Name = "TsMnuFilterHideNotLotw";
            this.TsMnuFilterHideNotLotw.Click += new System.EventHandler(this.TsMnuFilterHideNotLotw_Click);
            // 
            // TsMnuFilterHideNotEqsl
            // 
            this.TsMnuFilterHideNotEqsl.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuFilterHideNotEqsl, "TsMnuFilterHideNotEqsl");
            this.TsMnuFilterHideNotEqsl.Name = "TsMnuFilterHideNotEqsl";
            this.TsMnuFilterHideNotEqsl.Click += new System.EventHandler(this.TsMnuFilterHideNotEqsl_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // TsMnuFilterJTAlertEnabled
            // 
            this.TsMnuFilterJTAlertEnabled.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuFilterJTAlertEnabled, "TsMnuFilterJTAlertEnabled");
            this.TsMnuFilterJTAlertEnabled.Name = "TsMnuFilterJTAlertEnabled";
            this.TsMnuFilterJTAlertEnabled.Click += new System.EventHandler(this.TsMnuFilterJTAlertEnabled_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // TsMnuFilterLoad
            // 
            this.TsMnuFilterLoad.Name = "TsMnuFilterLoad";
            resources.ApplyResources(this.TsMnuFilterLoad, "TsMnuFilterLoad");
            this.TsMnuFilterLoad.Click += new System.EventHandler(this.TsMnuFilterLoad_Click);
            // 
            // TsMnuFilterSave
            // 
            this.TsMnuFilterSave.Name = "TsMnuFilterSave";
            resources.ApplyResources(this.TsMnuFilterSave, "TsMnuFilterSave");
            this.TsMnuFilterSave.Click += new System.EventHandler(this.TsMnuFilterSave_Click);
            // 
            // TsMnuFilterManage
            // 
            this.TsMnuFilterManage.Name = "TsMnuFilterManage";
            resources.ApplyResources(this.TsMnuFilterManage, "TsMnuFilterManage");
            this.TsMnuFilterManage.Click += new System.EventHandler(this.TsMnuFilterManage_Click);
            // 
            // TsMnuView
            // 
            this.TsMnuView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsMnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuViewClear,
            this.TsMnuViewRefresh,
            this.toolStripSeparator7,
            this.TsMnuViewFilters,
            this.TsMnuViewStatistics,
            this.TsMnuViewRecords});
            resources.ApplyResources(this.TsMnuView, "TsMnuView");
            this.TsMnuView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TsMnuView.Name = "TsMnuView";
            // 
            // TsMnuViewClear
            // 
            resources.ApplyResources(this.TsMnuViewClear, "TsMnuViewClear");
            this.TsMnuViewClear.Name = "TsMnuViewClear";
            this.TsMnuViewClear.Click += new System.EventHandler(this.TsMnuViewClear_Click);
            // 
            // TsMnuViewRefresh
            // 
            this.TsMnuViewRefresh.Name = "TsMnuViewRefresh";
            resources.ApplyResources(this.TsMnuViewRefresh, "TsMnuViewRefresh");
            this.TsMnuViewRefresh.Click += new System.EventHandler(this.TsMnuViewRefresh_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // TsMnuViewFilters
            // 
            this.TsMnuViewFilters.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuViewFilters, "TsMnuViewFilters");
            this.TsMnuViewFilters.Name = "TsMnuViewFilters";
            this.TsMnuViewFilters.Click += new System.EventHandler(this.TsMnuViewFilters_Click);
            // 
            // TsMnuViewStatistics
            // 
            this.TsMnuViewStatistics.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuViewStatistics, "TsMnuViewStatistics");
            this.TsMnuViewStatistics.Name = "TsMnuViewStatistics";
            this.TsMnuViewStatistics.Click += new System.EventHandler(this.TsMnuViewStatistics_Click);
            // 
            // TsMnuViewRecords
            // 
            this.TsMnuViewRecords.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuViewRecords100,
            this.TsMnuViewRecords200,
            this.TsMnuViewRecords500,
            this.TsMnuViewRecords1000,
            this.TsMnuViewRecords2000});
            this.TsMnuViewRecords.Name = "TsMnuViewRecords";
            resources.ApplyResources(this.TsMnuViewRecords, "TsMnuViewRecords");
            // 
            // TsMnuViewRecords100
            // 
            this.TsMnuViewRecords100.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuViewRecords100, "TsMnuViewRecords100");
            this.TsMnuViewRecords100.Name = "TsMnuViewRecords100";
            this.TsMnuViewRecords100.Click += new System.EventHandler(this.TsMnuViewRecordsCount_Click);
            // 
            // TsMnuViewRecords200
            // 
            this.TsMnuViewRecords200.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuViewRecords200, "TsMnuViewRecords200");
            this.TsMnuViewRecords200.Name = "TsMnuViewRecords200";
            this.TsMnuViewRecords200.Click += new System.EventHandler(this.TsMnuViewRecordsCount_Click);
            // 
            // TsMnuViewRecords500
            // 
            this.TsMnuViewRecords500.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuViewRecords500, "TsMnuViewRecords500");
            this.TsMnuViewRecords500.Name = "TsMnuViewRecords500";
            this.TsMnuViewRecords500.Click += new System.EventHandler(this.TsMnuViewRecordsCount_Click);
            // 
            // TsMnuViewRecords1000
            // 
            this.TsMnuViewRecords1000.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuViewRecords1000, "TsMnuViewRecords1000");
            this.TsMnuViewRecords1000.Name = "TsMnuViewRecords1000";
            this.TsMnuViewRecords1000.Click += new System.EventHandler(this.TsMnuViewRecordsCount_Click);
            // 
            // TsMnuViewRecords2000
            // 
            this.TsMnuViewRecords2000.CheckOnClick = true;
            resources.ApplyResources(this.TsMnuViewRecords2000, "TsMnuViewRecords2000");
            this.TsMnuViewRecords2000.Name = "TsMnuViewRecords2000";
            this.TsMnuViewRecords2000.Click += new System.EventHandler(this.TsMnuViewRecordsCount_Click);
            // 
            // TsMnuHelp
            // 
            this.TsMnuHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TsMnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuHelpFile,
            this.TsMnuHelpAbout});
            this.TsMnuHelp.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.TsMnuHelp.Name = "TsMnuHelp";
            resources.ApplyResources(this.TsMnuHelp, "TsMnuHelp");
            // 
            // TsMnuHelpFile
            // 
            this.TsMnuHelpFile.Name = "TsMnuHelpFile";
            resources.ApplyResources(this.TsMnuHelpFile, "TsMnuHelpFile");
            this.TsMnuHelpFile.Click += new System.EventHandler(this.TsMnuHelpFile_Click);
            // 
            // TsMnuHelpAbout
            // 
            this.TsMnuHelpAbout.Name = "TsMnuHelpAbout";
            resources.ApplyResources(this.TsMnuHelpAbout, "TsMnuHelpAbout");
            this.TsMnuHelpAbout.Click += new System.EventHandler(this.TsMnuHelpAbout_Click);
            // 
            // BwQueryDb
            // 
            this.BwQueryDb.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BwQueryDb_DoWork);
            this.BwQueryDb.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BwQueryDb_RunWorkerCompleted);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "Testing";
            // 
            // CmsHeader
            // 
            this.CmsHeader.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.CmsHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuHideColumn,
            this.TsMnuSelectColumns});
            this.CmsHeader.Name = "contextMenuStrip1";
            resources.ApplyResources(this.CmsHeader, "CmsHeader");
            // 
            // TsMnuHideColumn
            // 
            this.TsMnuHideColumn.Name = "TsMnuHideColumn";
            resources.ApplyResources(this.TsMnuHideColumn, "TsMnuHideColumn");
            this.TsMnuHideColumn.Click += new System.EventHandler(this.TsMnuHideColumn_Click);
            // 
            // TsMnuSelectColumns
            // 
            this.TsMnuSelectColumns.Name = "TsMnuSelectColumns";
            resources.ApplyResources(this.TsMnuSelectColumns, "TsMnuSelectColumns");
            this.TsMnuSelectColumns.Click += new System.EventHandler(this.TsMnuSelectColumns_Click);
            // 
            // CmsCellGroup3
            // 
            this.CmsCellGroup3.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.CmsCellGroup3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuFilterBy,
            this.TsMnuFilterClear,
            this.toolStripSeparator2,
            this.TsMnuLookup});
            this.CmsCellGroup3.Name = "CmsCell";
            resources.ApplyResources(this.CmsCellGroup3, "CmsCellGroup3");
            // 
            // TsMnuFilterBy
            // 
            this.TsMnuFilterBy.Name = "TsMnuFilterBy";
            resources.ApplyResources(this.TsMnuFilterBy, "TsMnuFilterBy");
            this.TsMnuFilterBy.Click += new System.EventHandler(this.TsMnuFilterByGroup3_Click);
            // 
            // TsMnuFilterClear
            // 
            this.TsMnuFilterClear.Name = "TsMnuFilterClear";
            resources.ApplyResources(this.TsMnuFilterClear, "TsMnuFilterClear");
            this.TsMnuFilterClear.Click += new System.EventHandler(this.TsMnuFilterClearGroup3_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // TsMnuLookup
            // 
            this.TsMnuLookup.Name = "TsMnuLookup";
            resources.ApplyResources(this.TsMnuLookup, "TsMnuLookup");
            this.TsMnuLookup.Click += new System.EventHandler(this.TsMnuLookup_Click);
            // 
            // CmsCellGroup2
            // 
            this.CmsCellGroup2.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.CmsCellGroup2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this.CmsCellGroup2.Name = "CmsCell";
            resources.ApplyResources(this.CmsCellGroup2, "CmsCellGroup2");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Click += new System.EventHandler(this.TsMnuFilterByGroup2_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Click += new System.EventHandler(this.TsMnuFilterClearGroup2_Click);
            // 
            // CmsCellFilterAndHide
            // 
            this.CmsCellFilterAndHide.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.CmsCellFilterAndHide.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsMnuFHFilterBy,
            this.TsMnuFHFilterClear,
            this.toolStripSeparator8,
            this.TsMnuFHHideBy,
            this.TsMnuFHHideClear,
            this.TsMnuFHHideManage,
            this.toolStripSeparator10,
            this.TsMnuFHClipboard,
            this.TsMnuFHBrowser,
            this.TsMnuFHTextMessage});
            this.CmsCellFilterAndHide.Name = "CmsCell";
            resources.ApplyResources(this.CmsCellFilterAndHide, "CmsCellFilterAndHide");
            // 
            // TsMnuFHFilterBy
            // 
            this.TsMnuFHFilterBy.Name = "TsMnuFHFilterBy";
            resources.ApplyResources(this.TsMnuFHFilterBy, "TsMnuFHFilterBy");
            this.TsMnuFHFilterBy.Click += new System.EventHandler(this.TsMnuFHFilterBy_Click);
            // 
            // TsMnuFHFilterClear
            // 
            this.TsMnuFHFilterClear.Name = "TsMnuFHFilterClear";
            resources.ApplyResources(this.TsMnuFHFilterClear, "TsMnuFHFilterClear");
            this.TsMnuFHFilterClear.Click += new System.EventHandler(this.TsMnuFHFilterClear_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // TsMnuFHHideBy
            // 
            this.TsMnuFHHideBy.Name = "TsMnuFHHideBy";
            resources.ApplyResources(this.TsMnuFHHideBy, "TsMnuFHHideBy");
            this.TsMnuFHHideBy.Click += new System.EventHandler(this.TsMnuFHHideBy_Click);
            // 
            // TsMnuFHHideClear
            // 
            this.TsMnuFHHideClear.Name = "TsMnuFHHideClear";
            resources.ApplyResources(this.TsMnuFHHideClear, "TsMnuFHHideClear");
            this.TsMnuFHHideClear.Click += new System.EventHandler(this.TsMnuFHHideClear_Click);
            // 
            // TsMnuFHHideManage
            // 
            this.TsMnuFHHideManage.Name = "TsMnuFHHideManage";
            resources.ApplyResources(this.TsMnuFHHideManage, "TsMnuFHHideManage");
            this.TsMnuFHHideManage.Click += new System.EventHandler(this.TsMnuFHHideManage_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // TsMnuFHClipboard
            // 
            this.TsMnuFHClipboard.Name = "TsMnuFHClipboard";
            resources.ApplyResources(this.TsMnuFHClipboard, "TsMnuFHClipboard");
            this.TsMnuFHClipboard.Click += new System.EventHandler(this.TsMnuFHClipboard_Click);
            // 
            // TsMnuFHBrowser
            // 
            this.TsMnuFHBrowser.Name = "TsMnuFHBrowser";
            resources.ApplyResources(this.TsMnuFHBrowser, "TsMnuFHBrowser");
            this.TsMnuFHBrowser.Click += new System.EventHandler(this.TsMnuFHBrowser_Click);
            // 
            // TsMnuFHTextMessage
            // 
            this.TsMnuFHTextMessage.Name = "TsMnuFHTextMessage";
            resources.ApplyResources(this.TsMnuFHTextMessage, "TsMnuFHTextMessage");
            this.TsMnuFHTextMessage.Click += new System.EventHandler(this.TsMnuFHTextMessage_Click);
            // 
            // StatusBar
            // 
            this.StatusBar.BackColor = System.Drawing.SystemColors.Control;
            this.StatusBar.ClockEnabled = false;
            this.StatusBar.ClockShowMillisecs = false;
            this.StatusBar.ClockVisible = true;
            resources.ApplyResources(this.StatusBar, "StatusBar");
            this.StatusBar.Fnt = new System.Drawing.Font("Microsoft Sans Serif", 8.142858F);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.SizingGrip = true;
            this.StatusBar.Status1 = "";
            this.StatusBar.Status2 = "";
            this.StatusBar.Status3 = "";
            this.StatusBar.Status4 = "";
            this.StatusBar.Status5 = "";
            this.StatusBar.Status6 = "";
            this.StatusBar.StatusBackColor1 = System.Drawing.SystemColors.Control;
            this.StatusBar.StatusBackColor2 = System.Drawing.SystemColors.Control;
            this.StatusBar.StatusBackColor3 = System.Drawing.SystemColors.Control;
            this.StatusBar.StatusBackColor4 = System.Drawing.SystemColors.Control;
            this.StatusBar.StatusBackColor5 = System.Drawing.SystemColors.Control;
            this.StatusBar.StatusBackColor6 = System.Drawing.SystemColors.Control;
            this.StatusBar.StatusForeColor1 = System.Drawing.SystemColors.ControlText;
            this.StatusBar.StatusForeColor2 = System.Drawing.SystemColors.ControlText;
            this.StatusBar.StatusForeColor3 = System.Drawing.SystemColors.ControlText;
            this.StatusBar.StatusForeColor4 = System.Drawing.SystemColors.ControlText;
            this.StatusBar.StatusForeColor5 = System.Drawing.SystemColors.ControlText;
            this.StatusBar.StatusForeColor6 = System.Drawing.SystemColors.ControlText;
            this.StatusBar.StatusToolTipText1 = null;
            this.StatusBar.StatusToolTipText2 = null;
            this.StatusBar.StatusToolTipText3 = null;
            this.StatusBar.StatusToolTipText4 = "Click to view detailed Filter status";
            this.StatusBar.StatusToolTipText5 = null;
            this.StatusBar.StatusToolTipText6 = null;
            this.StatusBar.Status4Click += new System.EventHandler(this.TSMnuFilterFullStatus_Click);
            // 
            // decodesDBBindingSource
            // 
            this.decodesDBBindingSource.DataSource = typeof(DecodesDB);
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.MnuStrip);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.MnuStrip;
            this.Name = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlDgv.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Dgv)).EndInit();
            this.pnlFilters.ResumeLayout(false);
            this.groupBoxEx2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.groupBoxEx3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.pnlSettings.ResumeLayout(false);
            this.MnuStrip.ResumeLayout(false);
            this.MnuStrip.PerformLayout();
            this.CmsHeader.ResumeLayout(false);
            this.CmsCellGroup3.ResumeLayout(false);
            this.CmsCellGroup2.ResumeLayout(false);
            this.CmsCellFilterAndHide.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.decodesDBBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
