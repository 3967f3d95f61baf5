/*
 * Builds one demo window that shows one of each shared control with fixed sample values. Every
 * control's event writes a line into a scrollable label, so each click or change shows up on
 * screen. CreateForm only builds and returns the form, and Main shows it with Application.Run. The
 * controls sit in a FlowLayoutPanel that fills the form, and the status bar is added to the form
 * after that panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GALNONIX.Common;
using GALNONIX.CommonControls.AlertTile;
using GALNONIX.CommonControls.DemoStatusBar;
using GALNONIX.CommonControls.DHStatisticsView;
using GALNONIX.CommonControls.FormAboutSimple;
using GALNONIX.CommonControls.NoFocusCueButton;
using GALNONIX.CommonControls.TriStateCheckBox;
using CboEx = GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx;
using ScrollLabel = GALNONIX.CommonControls.ScrollableLabel.ScrollableLabel;

namespace CommonControlsDemo
{
    /// <summary>
    /// Puts the Windows Forms controls of HA.CommonControls on one form, with a little sample data.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for things such as
        /// modal dialogs and the clipboard.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Visual styles must be turned on before any control is created, so this call comes
            // before CreateForm runs inside the Run argument.
            Application.EnableVisualStyles();
            Application.Run(CreateForm());
        }

        internal static Form CreateForm()
        {
            var form = new Form { Text = "HA.CommonControls demo", ClientSize = new Size(760, 430) };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(6) };
            // Status fields 1, 2 and 4 get sample text, and field 3 stays unset.
            var statusBar = new DemoStatusBar { ClockEnabled = true, Status1 = "  DT 0.2  ", Status2 = "1,234 Recs (2 MB)", Status4 = "Filter: none", StatusToolTipText4 = "Click for the filter status" };
            statusBar.StatusBackColor1 = Color.FromArgb(255, 255, 140);
            var log = new ScrollLabel { Size = new Size(230, 120), AutoScroll = true, BorderStyle = BorderStyle.FixedSingle, BackColor = Color.White };
            // The handler uses log, so the label has to be declared before this line.
            statusBar.Status4Click += (s, e) => log.AppendText("Status 4 clicked" + Environment.NewLine);

            var tile = new AlertTile();
            // Text fonts start null; every text area needs one before the tile is sized.
            foreach (var text in new[] { tile.TextCountry, tile.TextState, tile.TextSignal, tile.TextMode, tile.TextB4 })
                text.Font = new Font(FontFamily.GenericSansSerif, 8);
            // The status and callsign areas are outside that loop because they need other fonts:
            // the callsign uses a larger bold font.
            tile.TextStatus.Font = new Font(FontFamily.GenericSansSerif, 8);
            tile.TextCallsign.Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
            tile.Tile.Size = new Size(160, 48);
            tile.TextCountry.Position = ContentPosition.BottomLeft;
            tile.FlagLotw.Size = new Size(8, 8);
            tile.FlagLotw.Position = FlagPosition.TopLeft;
            tile.FlagLotw.Visible = true;
            tile.Level.Segments = new GALNONIX.CommonControls.UpDownControls.IntValues(3, 10, 1, 0);
            tile.Level.Visible = true;
            tile.Data.Callsign = "k1abc";
            tile.Data.Country = "United States";
            tile.Data.IsLotw = true;
            tile.Data.Alert.Dxcc = true;
            tile.Data.Alert.Grid = true;
            // This call runs only after Data and its Alert flags have been filled in above.
            tile.SetAlertLevel();
            tile.OnTileClick += sender => log.AppendText($"Tile: {sender}" + Environment.NewLine);

            // The combo box starts with no item selected and shows only its Text until a band is
            // picked.
            var combo = new CboEx { Text = "Band", CharacterCount = 5 };
            combo.Items.AddRange(new object[] { "160m", "80m", "40m", "20m", "10m" });
            combo.SelectionChangeCommitted += (s, e) => log.AppendText($"Band {combo.SelectedItem}" + Environment.NewLine);
            combo.SelectionCleared += (s, e) => log.AppendText("Band cleared (Delete)" + Environment.NewLine);

            // ShowProvincesRow = false hides one row of the statistics grid, so the sample
            // DbStatsCounts sets no value for it.
            var stats = new DHStatisticsView { Text = "Today", Width = 200, ShowProvincesRow = false };
            stats.Data = new DecodesLib.DbStatsCounts { Period = "Today", Records = 1234, Callsigns = 310, Countries = 57, States = 21, Continents = 6, Cqzones = 18, Ituzones = 25, Gridsquares = 240, Prefixes = 190 };
            stats.CellDoubleClick += (s, e) => log.AppendText($"Stats row {e.RowIndex}, column {e.ColumnIndex}" + Environment.NewLine);

            var check = new TriStateCheckBox { Text = "Alerts", ForeColorHtml = "#000080" };
            check.CheckStateChanged += (s, e) => log.AppendText($"Alerts: {check.CheckState}" + Environment.NewLine);

            var about = new NoFocusCueButton { Text = "About...", AutoSize = true };
            about.Click += (s, e) =>
            {
                var dialog = new FormAboutSimple { Args = new About { Title = "About the demo", ValueProductName = "HA.CommonControls demo", LabelProductName = "Product Name", ValueProductVersion = Application.ProductVersion, LabelProductVersion = "Version" } };
                // Passing form makes the main window the owner of the dialog, and ShowDialog
                // blocks until the dialog is closed.
                dialog.ShowDialog(form);
            };

            // The order of this array sets the left-to-right order of the controls in the flow
            // panel.
            panel.Controls.AddRange(new Control[] { tile, combo, check, about, stats, log });
            form.Controls.Add(panel);
            // Windows Forms docks the control added last first, so the status bar takes its docked
            // edge before the Fill panel takes the space that is left.
            form.Controls.Add(statusBar);
            return form;
        }
    }
}
