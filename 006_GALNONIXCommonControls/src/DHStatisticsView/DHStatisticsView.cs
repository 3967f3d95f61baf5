/*
 * Shows one DbStatsCounts as a read-only grid of twelve name/count rows under a clickable title
 * label. The constructor adds the rows once, in RowNames order, and later changes only rewrite the
 * count column or a row's Visible flag, so a row's index never changes. Setting Data reformats
 * every count through ShowData. Toggling Expanded or any Show*Row flag ends in FitHeight, which
 * sizes the control to the title plus the visible rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALNONIX.Common;
using static GALNONIX.Common.MiscLibrary;

namespace GALNONIX.CommonControls.DHStatisticsView
{
    /// <summary>
    /// Counts of one statistics period (total, today, yesterday or filtered) as a two-column
    /// table under a title that expands and collapses it. Rows sit at fixed indexes in the order
    /// of DecodesLib.StatsViewRow, since callers cast the double-clicked row index to that enum;
    /// the Show*Row flags hide rows without moving them. The Records row is always shown.
    /// </summary>
    [DefaultEvent("CellDoubleClick")]
    public class DHStatisticsView : UserControl
    {
        private const string Category = "_Properties";

        /// <summary>
        /// Grid row indexes. Each must equal the position of its name in RowNames, because
        /// ShowData, the Show*Row flags and the reported double-click index all rely on this
        /// numbering.
        /// </summary>
        private const int RecordsRow = 0;
        private const int PeriodRow = 1;
        private const int CountriesRow = 2;
        private const int StatesRow = 3;
        private const int ProvincesRow = 4;
        private const int ContinentsRow = 5;
        private const int CQZonesRow = 6;
        private const int ITUZonesRow = 7;
        private const int CntysRow = 8;
        private const int GridsquaresRow = 9;
        private const int PrefixesRow = 10;
        private const int CallsignsRow = 11;

        private static readonly string[] RowNames =
        {
            "Records", "Period", "Countries", "States", "Provinces", "Continents",
            "CQ Zones", "ITU Zones", "Counties", "Gridsquares", "Prefixes", "Callsigns"
        };

        private readonly Label lblTitle;
        private readonly DataGridView grid;
        /// <summary>
        /// Never null: both this initializer and the Data setter replace null with a fresh
        /// instance, so ShowData reads its members without checks.
        /// </summary>
        private DecodesLib.DbStatsCounts data = new DecodesLib.DbStatsCounts();
        private bool expanded = true;

        [Category(Category)]
        public event EventHandler<CellLocation> CellDoubleClick;

        [Category(Category)]
        public event EventHandler<bool> ExpandedChanged;

        public DHStatisticsView()
        {
            lblTitle = new Label { Dock = DockStyle.Top, AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, Cursor = Cursors.Hand };
            lblTitle.Click += (sender, e) => Expanded = !Expanded;

            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                ColumnHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells,
                BackgroundColor = SystemColors.Window,
                BorderStyle = BorderStyle.None
            };
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("Count", "Count");
            grid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // One row per name, added once. The count cells start empty, and ShowData fills them
            // in the constructor.
            foreach (string name in RowNames)
            {
                grid.Rows.Add(name, string.Empty);
            }
            grid.CellDoubleClick += Grid_CellDoubleClick;

            // The grid is added before the title, so the title is docked to the top first and the
            // Fill grid takes only the space below it.
            Controls.Add(grid);
            Controls.Add(lblTitle);
            ShowData();
            FitHeight();
        }

        /// <summary>
        /// The counts shown; null shows zeros.
        /// </summary>
        [Category(Category)]
        public DecodesLib.DbStatsCounts Data
        {
            get => data;
            set
            {
                data = value ?? new DecodesLib.DbStatsCounts();
                ShowData();
            }
        }

        /// <summary>
        /// Collapsed leaves only the title. Clicking the title toggles it; ExpandedChanged is
        /// raised on every change.
        /// </summary>
        [Category(Category)]
        public bool Expanded
        {
            get => expanded;
            set
            {
                // A repeated value returns here, so ExpandedChanged fires only on a real change,
                // and a handler that sets the same value again raises no second event.
                if (expanded == value)
                    return;
                expanded = value;
                grid.Visible = value;
                ShowTitle();
                FitHeight();
                ExpandedChanged?.Invoke(this, value);
            }
        }

        /// <summary>
        /// UserControl hides Text from the designer. These attributes show it in the property grid
        /// and serialize it, and the setter copies it into the title.
        /// </summary>
        [Category(Category)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                ShowTitle();
            }
        }

        /// <summary>
        /// The Records row has no flag. Hiding a row keeps its index, and FitHeight then shrinks
        /// the control by that row's height.
        /// </summary>
        [Category(Category)] public bool ShowPeriodRow { get => IsRowShown(PeriodRow); set => ShowRow(PeriodRow, value); }
        [Category(Category)] public bool ShowCallsignsRow { get => IsRowShown(CallsignsRow); set => ShowRow(CallsignsRow, value); }
        [Category(Category)] public bool ShowCountriesRow { get => IsRowShown(CountriesRow); set => ShowRow(CountriesRow, value); }
        [Category(Category)] public bool ShowStatesRow { get => IsRowShown(StatesRow); set => ShowRow(StatesRow, value); }
        [Category(Category)] public bool ShowProvincesRow { get => IsRowShown(ProvincesRow); set => ShowRow(ProvincesRow, value); }
        [Category(Category)] public bool ShowContinentsRow { get => IsRowShown(ContinentsRow); set => ShowRow(ContinentsRow, value); }
        [Category(Category)] public bool ShowCQZonesRow { get => IsRowShown(CQZonesRow); set => ShowRow(CQZonesRow, value); }
        [Category(Category)] public bool ShowITUZonesRow { get => IsRowShown(ITUZonesRow); set => ShowRow(ITUZonesRow, value); }
        [Category(Category)] public bool ShowCntysRow { get => IsRowShown(CntysRow); set => ShowRow(CntysRow, value); }
        [Category(Category)] public bool ShowGridsquaresRow { get => IsRowShown(GridsquaresRow); set => ShowRow(GridsquaresRow, value); }
        [Category(Category)] public bool ShowPrefixesRow { get => IsRowShown(PrefixesRow); set => ShowRow(PrefixesRow, value); }

        private bool IsRowShown(int row) => grid.Rows[row].Visible;

        private void ShowRow(int row, bool visible)
        {
            grid.Rows[row].Visible = visible;
            FitHeight();
        }

        private void ShowData()
        {
            // "N0" uses the current culture's group separator and no decimals, e.g. 12345 becomes
            // "12,345" under an English culture. Period is already text and is shown as it comes.
            SetCount(RecordsRow, data.Records.ToString("N0"));
            SetCount(PeriodRow, data.Period);
            SetCount(CountriesRow, data.Countries.ToString("N0"));
            SetCount(StatesRow, data.States.ToString("N0"));
            SetCount(ProvincesRow, data.Provinces.ToString("N0"));
            SetCount(ContinentsRow, data.Continents.ToString("N0"));
            SetCount(CQZonesRow, data.Cqzones.ToString("N0"));
            SetCount(ITUZonesRow, data.Ituzones.ToString("N0"));
            SetCount(CntysRow, data.Cntys.ToString("N0"));
            SetCount(GridsquaresRow, data.Gridsquares.ToString("N0"));
            SetCount(PrefixesRow, data.Prefixes.ToString("N0"));
            SetCount(CallsignsRow, data.Callsigns.ToString("N0"));
        }

        private void SetCount(int row, string text) => grid.Rows[row].Cells[1].Value = text;

        /// <summary>
        /// Prefixes Text with one arrow glyph while expanded and another while collapsed. It runs
        /// whenever Text or Expanded changes.
        /// </summary>
        private void ShowTitle() => lblTitle.Text = (expanded ? "\u25BC " : "\u25BA ") + Text;

        /// <summary>
        /// Height of the title plus, when expanded, the rows that are shown.
        /// </summary>
        private void FitHeight()
        {
            lblTitle.Height = Font.Height + 8;
            // Only visible rows are summed, so hidden rows take no space. E.g. a 15-pixel font
            // gives a 23-pixel title; with ten visible 22-pixel rows that is 23 + 220 + 2 = 245
            // expanded, and 23 collapsed.
            Height = lblTitle.Height + (expanded ? grid.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + 2 : 0);
        }

        /// <summary>
        /// A new font changes the title height computed in FitHeight, so the control is refitted.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitHeight();
        }

        /// <summary>
        /// Double-clicks on a row report its fixed index; clicks on the headers (index -1) are
        /// dropped.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            // The row index is the fixed position, so hidden rows never shift the numbers. The
            // column index tells whether the name cell or the count cell was hit.
            CellDoubleClick?.Invoke(this, new CellLocation(e.RowIndex, e.ColumnIndex));
        }
    }
}
