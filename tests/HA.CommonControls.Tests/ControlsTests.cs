/*
 * Drives several Windows Forms controls directly, without a form or message loop, and checks their
 * visible state. It covers the statistics grid's rows, data and events; the status bar panels; the
 * combo box's clear keys; the alert tile's level and flag layout; and the tri-state check box's
 * click cycle. Protected handlers are reached through Raise, and a small subclass exposes
 * ProcessCmdKey.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GALNONIX.Common;
using GALNONIX.CommonControls.AlertTile;
using GALNONIX.CommonControls.DemoStatusBar;
using GALNONIX.CommonControls.DHStatisticsView;
using GALNONIX.CommonControls.TriStateCheckBox;
using GALNONIX.CommonControls.UpDownControls;
using CboEx = GALNONIX.CommonControls.ComboBoxEx.ComboBoxEx;

// Windows Forms controls need a display: run under xvfb-run.
public class ControlsTests
{
    /// <summary>
    /// Looks up the non-public instance handler taking exactly the type of e and invokes it, as if
    /// the control had received the input. GetMethod returns null when no such handler exists, so
    /// Invoke then throws NullReferenceException.
    /// </summary>
    private static void Raise(Control control, string method, EventArgs e) =>
        control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

    [Fact]
    public void StatisticsRowsFollowFlagsAndDoubleClickReportsFixedRow()
    {
        var view = new DHStatisticsView { ShowStatesRow = false, ShowPeriodRow = false };
        var grid = view.Controls.OfType<DataGridView>().Single();
        // With the states and period rows off, rows 1 and 3 are hidden, and the rest stay visible
        // in their original order.
        Assert.Equal(new[] { 0, 2, 4, 5, 6, 7, 8, 9, 10, 11 },
            grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Index));

        // Setting Data fills the value column: the countries count lands in row 2, column 1, as
        // the string "57".
        view.Data = new DecodesLib.DbStatsCounts { Records = 1234, Countries = 57 };
        Assert.Equal("57", grid.Rows[2].Cells[1].Value);

        var cells = new List<MiscLibrary.CellLocation>();
        view.CellDoubleClick += (s, e) => cells.Add(e);
        // The event args take the column first, so this is row 4, column 1, and the reported
        // location keeps the grid's own row index.
        Raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 4)); // index kept with rows 1 and 3 hidden
        Assert.Equal(new[] { (4, 1) }, cells.Select(c => (c.RowIndex, c.ColumnIndex)));

        bool? expanded = null;
        view.ExpandedChanged += (s, e) => expanded = e;
        int height = view.Height;
        // Collapsing raises ExpandedChanged with false and makes the view shorter.
        view.Expanded = false;
        Assert.False(expanded);
        Assert.True(view.Height < height);
    }

    [Fact]
    public void StatusBarPanelsShowTextColoursAndClick()
    {
        var bar = new DemoStatusBar();
        // Items[1] is the panel that Status1 drives.
        var panel1 = bar.Items[1];
        Assert.False(panel1.Available); // empty panels are hidden
        bar.Status1 = "  DT 1.2  ";
        bar.StatusBackColor1 = Color.FromArgb(255, 140, 140);
        bar.StatusForeColor1 = Color.Black;
        Assert.True(panel1.Available);
        Assert.Equal("  DT 1.2  ", panel1.Text);
        Assert.Equal(Color.FromArgb(255, 140, 140), panel1.BackColor);
        Assert.Equal(Color.Black, panel1.ForeColor);
        bar.Status1 = "";
        Assert.False(panel1.Available);

        int clicks = 0;
        bar.Status4Click += (s, e) => clicks++;
        bar.Status4 = "Filter";
        // Only panel 4 is wired to Status4Click, so clicking panel 3 must not add a count.
        bar.Items[4].PerformClick();
        bar.Items[3].PerformClick();
        Assert.Equal(1, clicks);
    }

    private class ComboProbe : CboEx
    {
        /// <summary>
        /// Sends the key through ProcessCmdKey with an empty Message; the result tells whether the
        /// combo handled the key.
        /// </summary>
        public bool Press(Keys key)
        {
            var msg = new Message();
            return ProcessCmdKey(ref msg, key);
        }
    }

    [Fact]
    public void ComboRaisesSelectionClearedOnlyWhenSomethingWasSelected()
    {
        var combo = new ComboProbe();
        combo.Items.AddRange(new object[] { "20m", "40m" });
        int cleared = 0;
        combo.SelectionCleared += (s, e) => cleared++;

        Assert.False(combo.Press(Keys.Delete)); // nothing selected: nothing raised
        combo.SelectedIndex = 1;
        // Backspace with a selection is handled: the index goes to -1 and SelectionCleared fires
        // once.
        Assert.True(combo.Press(Keys.Back));
        Assert.Equal(-1, combo.SelectedIndex);
        Assert.Equal(1, cleared);
    }

    [Fact]
    public void AlertTileLevelCountsAlertsAndFlagsMoveWithPosition()
    {
        var tile = new AlertTile();
        foreach (var text in new[] { tile.TextCallsign, tile.TextCountry, tile.TextState, tile.TextSignal, tile.TextMode, tile.TextB4 })
            text.Font = SystemFonts.DefaultFont;
        tile.TextStatus.Font = SystemFonts.DefaultFont;
        tile.Tile.Size = new Size(149, 43);
        tile.Level.Segments = new IntValues(4, 10, 1, 0);
        tile.Data.Alert.Dxcc = true;
        tile.Data.Alert.Grid = true;
        tile.Data.Alert.OwnCall = true;
        // Three alert flags are set, so SetAlertLevel gives level 3.
        tile.SetAlertLevel();
        Assert.Equal(3, tile.Data.Level);
        // Horizontal ramp: 3 bars of 4 px with 1 px gaps, 3 + 2 px high.
        Assert.Equal(new Size(3 * 4 + 2, 5), tile.Level.ClientRectangle.Size);

        tile.FlagLotw.Size = new Size(8, 8);
        tile.FlagLotw.Position = FlagPosition.TopLeft;
        var topLeft = tile.FlagLotw.ClientRectangle;
        tile.FlagLotw.Position = FlagPosition.BottomRight;
        var bottomRight = tile.FlagLotw.ClientRectangle;
        // Moving the flag from top-left to bottom-right moves its rectangle right and down.
        Assert.True(bottomRight.X > topLeft.X && bottomRight.Y > topLeft.Y);
        tile.FlagLotw.Visible = true; // visibility repaints only
        Assert.Equal(bottomRight, tile.FlagLotw.ClientRectangle);

        tile.Enabled = false; // a disabled tile recomputes nothing
        tile.FlagLotw.Position = FlagPosition.TopLeft;
        Assert.Equal(bottomRight, tile.FlagLotw.ClientRectangle);
    }

    [Fact]
    public void AlertTileKeepsItsColourWhenFlashSettingsChangeAndANullCallsignClearsIt()
    {
        var tile = new AlertTile();
        foreach (var text in new[] { tile.TextCallsign, tile.TextCountry, tile.TextState, tile.TextSignal, tile.TextMode, tile.TextB4 })
            text.Font = SystemFonts.DefaultFont;
        tile.TextStatus.Font = SystemFonts.DefaultFont;
        tile.Tile.Color = Color.Navy;
        tile.Flash.Interval = 777; // not flashing: there is nothing to restore
        Assert.Equal(Color.Navy, tile.Tile.Color);

        // The callsign is set in lower case and then cleared with null, which must read back as
        // null.
        tile.Data.Callsign = "k1abc";
        tile.Data.Callsign = null;
        Assert.Null(tile.Data.Callsign);
    }

    [Fact]
    public void TriStateLabelClickCyclesThreeStatesOrTwo()
    {
        var box = new TriStateCheckBox();
        // The check box's first child holds a single Label; clicks are simulated through that
        // label's OnClick.
        var label = box.Controls[0].Controls.OfType<Label>().Single();
        var seen = new List<CheckState>();
        for (int i = 0; i < 3; i++)
        {
            Raise(label, "OnClick", EventArgs.Empty);
            seen.Add(box.CheckState);
        }
        // From Unchecked, three clicks go Checked, Indeterminate and back to Unchecked, so Checked
        // ends false.
        Assert.Equal(new[] { CheckState.Checked, CheckState.Indeterminate, CheckState.Unchecked }, seen.ToArray());
        Assert.False(box.Checked);

        box.ThreeState = false; // two states: Indeterminate is skipped
        seen.Clear();
        for (int i = 0; i < 2; i++)
        {
            Raise(label, "OnClick", EventArgs.Empty);
            seen.Add(box.CheckState);
        }
        // With ThreeState off, two clicks go Checked and then Unchecked.
        Assert.Equal(new[] { CheckState.Checked, CheckState.Unchecked }, seen.ToArray());
    }
}
