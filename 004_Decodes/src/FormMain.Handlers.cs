/*
 * These are the main window's filter, hide-list, cell-menu and view-menu handlers, and each of
 * them changes the one shared filter object and then reapplies it. Plain changes go through
 * ChangeFilter, which makes the change and then calls FilterApply. Column filters go through
 * ApplyColumnFilter, which also sets every combo from the filter before applying. Hide lists are
 * HashSet<int> id sets inside the filter, chosen per HiddenKind by HiddenSet. Cell menus find
 * their row through the CellLocation that the grid's context-menu handler stores in the menu's
 * first item Tag. CellRecord turns that location into the bound DecodeRecord and its column name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using GALNONIX.Common;
using GALNONIX.Common.DateTimes;
using GALNONIX.CommonControls.ComboBoxEx;
using static Decodes.DecodesDB;
using static GALNONIX.Common.MiscLibrary;

namespace Decodes
{
  public partial class FormMain
  {
    /// <summary>
    /// The kinds of value a hide list holds, one list per kind in the filter.
    /// </summary>
    private enum HiddenKind
    {
      /// <summary>
      /// Member names end up in the hide dialog's name through "Hidden" + kind + "Dialog", so Dxccs
      /// gives HiddenDxccsDialog; renaming a member renames that dialog.
      /// </summary>
      Sources,
      Dxccs,
      States,
      Conts,
      Calls
    }

    #region Filter combos

    // Each combo's filter value is a copy, because the filter clears its values in place and the
    // combo's items are the database's cached entries.

    private void CboFilterCQ_SelectionChangeCommitted(object sender, EventArgs e) =>
      ChangeFilter(() => filter.CQ = CboFilterCQ.SelectedItem is CQ cq ? new CQ { Id = cq.Id, Name = cq.Name } : new CQ());

    /// <summary>
    /// A new empty CQ, not null, stands for no CQ filter; the other clear handlers follow the same
    /// rule with their own types, or with string.Empty for text and 0 for zones.
    /// </summary>
    private void CboFilterCQ_SelectionCleared(object sender, EventArgs e) => ChangeFilter(() => filter.CQ = new CQ());

    /// <summary>
    /// The selected Source is copied by Id and Name only; any other member of the cached entry
    /// stays out of the filter.
    /// </summary>
    private void CboFilterInstanceName_SelectionChangeCommitted(object sender, EventArgs e) =>
      ChangeFilter(() => filter.Source = CboFilterSource.SelectedItem is Source source ? new Source { Id = source.Id, Name = source.Name } : new Source());

    private void CboFilterInstanceName_SelectionCleared(object sender, EventArgs e) => ChangeFilter(() => filter.Source = new Source());

    private void CboFilterBand_SelectionChangeCommitted(object sender, EventArgs e) =>
      ChangeFilter(() => filter.Band = CboFilterBand.SelectedItem is Band band ? new Band { Id = band.Id, Name = band.Name } : new Band());

    private void CboFilterBand_SelectionCleared(object sender, EventArgs e) => ChangeFilter(() => filter.Band = new Band());

    private void CboFilterMode_SelectionChangeCommitted(object sender, EventArgs e) =>
      ChangeFilter(() => filter.Mode = CboFilterMode.SelectedItem is Mode mode ? new Mode { Id = mode.Id, Name = mode.Name } : new Mode());

    private void CboFilterMode_SelectionCleared(object sender, EventArgs e) => ChangeFilter(() => filter.Mode = new Mode());

    // The column filters below exclude each other: setting one clears the rest, so every combo
    // of the group is set again from the filter.

    private void CboFilterCallsign_SelectionChangeCommitted(object sender, EventArgs e) =>
      ApplyColumnFilter(() => filter.Callsign = CboFilterCallsign.SelectedItem as string ?? string.Empty);

    /// <summary>
    /// Clearing also goes through ApplyColumnFilter, so every column combo is set again from the
    /// filter even though only the callsign changed.
    /// </summary>
    private void CboFilterCallsign_SelectionCleared(object sender, EventArgs e) => ApplyColumnFilter(() => filter.Callsign = string.Empty);

    private void CboFilterDxccName_SelectionChangeCommitted(object sender, EventArgs e) =>
      ApplyColumnFilter(() => filter.Dxcc = CboFilterDxccName.SelectedItem is DxccCountry dxcc ? new DxccCountry { Id = dxcc.Id, Name = dxcc.Name } : new DxccCountry());

    private void CboFilterDxccName_SelectionCleared(object sender, EventArgs e) => ApplyColumnFilter(() => filter.Dxcc = new DxccCountry());

    /// <summary>
    /// Zones are ints where 0 means no zone filter; a selected item that is not an int also gives
    /// 0.
    /// </summary>
    private void CboFilterCqZone_SelectionChangeCommitted(object sender, EventArgs e) =>
      ApplyColumnFilter(() => filter.CqZone = CboFilterCqZone.SelectedItem is int zone ? zone : 0);

    private void CboFilterCqZone_SelectionCleared(object sender, EventArgs e) => ApplyColumnFilter(() => filter.CqZone = 0);

    private void CboFilterItuZone_SelectionChangeCommitted(object sender, EventArgs e) =>
      ApplyColumnFilter(() => filter.ItuZone = CboFilterItuZone.SelectedItem is int zone ? zone : 0);

    private void CboFilterItuZone_SelectionCleared(object sender, EventArgs e) => ApplyColumnFilter(() => filter.ItuZone = 0);

    /// <summary>
    /// The State copy carries Code as well as Id and Name, as FilterByCell's State does, so both
    /// ways of setting the filter build the same kind of value.
    /// </summary>
    private void CboFilterStateCode_SelectionChangeCommitted(object sender, EventArgs e) =>
      ApplyColumnFilter(() => filter.State = CboFilterStateCode.SelectedItem is State state ? new State { Id = state.Id, Code = state.Code, Name = state.Name } : new State());

    private void CboFilterStateCode_SelectionCleared(object sender, EventArgs e) => ApplyColumnFilter(() => filter.State = new State());

    /// <summary>
    /// The continent filter is the selected text; an item that is not a string gives string.Empty,
    /// which means no continent filter.
    /// </summary>
    private void CboFilterContinent_SelectionChangeCommitted(object sender, EventArgs e) =>
      ApplyColumnFilter(() => filter.Continent = CboFilterCont.SelectedItem as string ?? string.Empty);

    private void CboFilterContinent_SelectionCleared(object sender, EventArgs e) => ApplyColumnFilter(() => filter.Continent = string.Empty);

    private void CboFilterPrefix_SelectionChangeCommitted(object sender, EventArgs e) =>
      ApplyColumnFilter(() => filter.Prefix = CboFilterPrefix.SelectedItem as string ?? string.Empty);

    private void CboFilterPrefix_SelectionCleared(object sender, EventArgs e) => ApplyColumnFilter(() => filter.Prefix = string.Empty);

    private void CboFilterGrid_SelectionChangeCommitted(object sender, EventArgs e) =>
      ApplyColumnFilter(() => filter.Grid = CboFilterGrid.SelectedItem as string ?? string.Empty);

    private void CboFilterGrid_SelectionCleared(object sender, EventArgs e) => ApplyColumnFilter(() => filter.Grid = string.Empty);

    /// <summary>
    /// Makes one change to the filter and applies it.
    /// </summary>
    private void ChangeFilter(Action change)
    {
      // The change has to land before FilterApply reads the filter; swapping these two lines would
      // apply the old filter.
      change();
      FilterApply();
    }

    /// <summary>
    /// Makes the change, if any, sets the combos from the filter and applies it.
    /// </summary>
    private void ApplyColumnFilter(Action change = null)
    {
      // With no change, as when FilterByCell has already written the filter, only the combos are
      // synced and the filter applied again.
      change?.Invoke();
      SetFilterCombos();
      FilterApply();
    }

    /// <summary>
    /// Selects the item whose text is value, or nothing when there is none. With highlight the
    /// combo's colour shows whether it filters.
    /// </summary>
    private static void TrySetComboSelected(ComboBoxEx combo, string value, bool highlight = true)
    {
      // A null or empty value gives -1 without a search, which clears the selection;
      // FindStringExact also gives -1 when no item has that exact text, so an unknown value clears
      // the combo as well.
      var index = string.IsNullOrEmpty(value) ? -1 : combo.FindStringExact(value);
      combo.SelectedIndex = index;

      if (highlight)
      {
        // LightYellow marks a combo that filters and Control one that does not, so index -1
        // returns the combo to its normal colour.
        combo.BackColor = index >= 0 ? Color.LightYellow : SystemColors.Control;
      }
    }

    /// <summary>
    /// Source, band and mode.
    /// </summary>
    private void ClearCombosGroup2() => ApplyColumnFilter(() => filter.ClearGroup2());

    /// <summary>
    /// The column filters: callsign, country, state, county, continent, grid, zones and prefix.
    /// </summary>
    private void ClearCombosGroup3() => ApplyColumnFilter(() => filter.ClearGroup3());

    #endregion

    #region Filter toggles

    /// <summary>
    /// Each toggle receives the new checked state and writes it straight into the filter before it
    /// is applied again.
    /// </summary>
    private void ToggleFilterHideB4(bool value) => ChangeFilter(() => filter.HideB4 = value);

    private void ToggleFilterHideIgnored(bool value) => ChangeFilter(() => filter.HideIgnored = value);

    private void ToggleFilterHideNotEqsl(bool value) => ChangeFilter(() => filter.HideNotEqsl = value);

    private void ToggleFilterHideNotLotw(bool value) => ChangeFilter(() => filter.HideNotLotw = value);

    private void ToggleFilterShowOnlyAlerts(bool value) => ChangeFilter(() => filter.ShowOnlyAlerts = value);

    private void ToggleFilterShowOnlyCq(bool value) => ChangeFilter(() => filter.ShowOnlyCQ = value);

    /// <summary>
    /// With only-alerts on, limits the alerts to those enabled per instance in the settings.
    /// </summary>
    private void ToggleFilterJTAlertEnabled(bool value) => ChangeFilter(() => filter.EnabledAlertsOnly = value);

    #endregion

    #region Hide lists

    private void TsMnuFilterClearHiddenSources_Click(object sender, EventArgs e) => ClearHidden(HiddenKind.Sources);

    private void TsMnuFilterClearHiddenDXCCs_Click(object sender, EventArgs e) => ClearHidden(HiddenKind.Dxccs);

    private void TsMnuFilterClearHiddenStates_Click(object sender, EventArgs e) => ClearHidden(HiddenKind.States);

    private void TsMnuFilterClearHiddenConts_Click(object sender, EventArgs e) => ClearHidden(HiddenKind.Conts);

    private void TsMnuFilterClearHiddenCalls_Click(object sender, EventArgs e) => ClearHidden(HiddenKind.Calls);

    private void TsMnuFilterManageHiddenSources_Click(object sender, EventArgs e) => ManageHidden(HiddenKind.Sources);

    private void TsMnuFilterManageHiddenDXCCs_Click(object sender, EventArgs e) => ManageHidden(HiddenKind.Dxccs);

    private void TsMnuFilterManageHiddenStates_Click(object sender, EventArgs e) => ManageHidden(HiddenKind.States);

    private void TsMnuFilterManageHiddenConts_Click(object sender, EventArgs e) => ManageHidden(HiddenKind.Conts);

    private void TsMnuFilterManageHiddenCalls_Click(object sender, EventArgs e) => ManageHidden(HiddenKind.Calls);

    /// <summary>
    /// Any kind not matched above falls to the default, which returns the callsign set, so Calls is
    /// served there.
    /// </summary>
    private HashSet<int> HiddenSet(HiddenKind kind)
    {
      switch (kind)
      {
        case HiddenKind.Sources:
          return filter.HiddenSources;
        case HiddenKind.Dxccs:
          return filter.HiddenDxccs;
        case HiddenKind.States:
          return filter.HiddenStates;
        case HiddenKind.Conts:
          return filter.HiddenContinents;
        default:
          return filter.HiddenCallsigns;
      }
    }

    /// <summary>
    /// The set's Clear method is passed as the change, bound to the set HiddenSet returns now; the
    /// set is emptied in place, so the filter keeps the same HashSet instance.
    /// </summary>
    private void ClearHidden(HiddenKind kind) => ChangeFilter(HiddenSet(kind).Clear);

    /// <summary>
    /// Lists the hidden values of one kind; the dialog removes the ones unticked and asks for a
    /// refilter.
    /// </summary>
    private void ManageHidden(HiddenKind kind)
    {
      // Each hidden id is paired with a readable label looked up per kind, and the dialog shows
      // these pairs.
      var names = new HashSet<KVPair>();

      foreach (var id in HiddenSet(kind))
      {
        string name;

        switch (kind)
        {
          case HiddenKind.Sources:
            name = db.InstName(id);
            break;
          case HiddenKind.Dxccs:
            name = db.DxccName(id);
            break;
          case HiddenKind.States:
            // A state label joins its code and name with " - ", two separate lookups by the same
            // id.
            name = db.StateCode(id) + " - " + db.StateName(id);
            break;
          case HiddenKind.Conts:
            // Continents are labelled by the static DecodesDB.ContText, not through the db
            // instance the other kinds use.
            name = DecodesDB.ContText(id);
            break;
          default:
            name = db.CallsignValue(id);
            break;
        }

        names.Add(new KVPair { Key = id, Value = name });
      }

      // One title serves both FormTitle and the heading sentence, e.g. "Hidden Countries" and the
      // "Countries" heading for Dxccs.
      var title = kind == HiddenKind.Sources ? "Sources"
        : kind == HiddenKind.Dxccs ? "Countries"
        : kind == HiddenKind.States ? "States"
        : kind == HiddenKind.Conts ? "Continents"
        : "Callsigns";

      // FilterHashSet is the filter's own set, so ids the dialog removes are removed from the
      // filter itself.
      var args = new FormHiddenArgs
      {
        Hub = hub,
        FormTitle = "Hidden " + title,
        Heading = $"Uncheck the \"{title}\" that will no longer be hidden in the data-view display",
        FilterHashSet = HiddenSet(kind),
        KvHashSet = names
      };
      // The dialog name differs per kind, e.g. "HiddenStatesDialog" for States.
      OpenChildForm<FormHiddenDialog>("Hidden" + kind + "Dialog", this, true, false, args);
    }

    #endregion

    #region Grid cell menus

    /// <summary>
    /// Each item reads the Tag of the menu it belongs to, so the filter-and-hide items pass
    /// CmsCellFilterAndHide and the group items their own menu.
    /// </summary>
    private void TsMnuFHFilterBy_Click(object sender, EventArgs e) => FilterByCell(CmsCellFilterAndHide, true);

    private void TsMnuFHFilterClear_Click(object sender, EventArgs e) => FilterByCell(CmsCellFilterAndHide, false);

    private void TsMnuFilterByGroup2_Click(object sender, EventArgs e) => FilterByCell(CmsCellGroup2, true);

    private void TsMnuFilterClearGroup2_Click(object sender, EventArgs e) => ClearCombosGroup2();

    private void TsMnuFilterByGroup3_Click(object sender, EventArgs e) => FilterByCell(CmsCellGroup3, true);

    private void TsMnuFilterClearGroup3_Click(object sender, EventArgs e) => ClearCombosGroup3();

    private void TsMnuFHHideBy_Click(object sender, EventArgs e)
    {
      var rec = CellRecord(CmsCellFilterAndHide, out var column);
      // Every column that opens this menu maps to a kind in HiddenKindOf; the check still stops on
      // a missing tag or row.
      if (rec == null || !(HiddenKindOf(column) is HiddenKind kind))
      {
        return;
      }

      // The id is taken from the record by kind, and a continent is turned from its text into an
      // id by DecodesDB.ContId; HashSet.Add ignores an id that is already there, so hiding the
      // same value twice changes nothing.
      HiddenSet(kind).Add(kind == HiddenKind.Sources ? rec.Instance_id
        : kind == HiddenKind.Dxccs ? rec.Dxcc_id
        : kind == HiddenKind.States ? rec.State_id
        : kind == HiddenKind.Conts ? DecodesDB.ContId(rec.Cont)
        : rec.Call_id);
      FilterApply();
    }

    private void TsMnuFHHideClear_Click(object sender, EventArgs e)
    {
      // Clear and manage act on the whole hide list of the clicked column's kind, not only on the
      // clicked value.
      if (CellRecord(CmsCellFilterAndHide, out var column) != null && HiddenKindOf(column) is HiddenKind kind)
      {
        ClearHidden(kind);
      }
    }

    private void TsMnuFHHideManage_Click(object sender, EventArgs e)
    {
      if (CellRecord(CmsCellFilterAndHide, out var column) != null && HiddenKindOf(column) is HiddenKind kind)
      {
        ManageHidden(kind);
      }
    }

    private void TsMnuLookup_Click(object sender, EventArgs e)
    {
      OpenCallsignDataForm();
    }

    /// <summary>
    /// The decode under the cell the menu opened on, and that cell's column name.
    /// </summary>
    private DecodeRecord CellRecord(ContextMenuStrip menu, out string column)
    {
      column = string.Empty;

      // A missing tag, a negative row (a header) or a row past the current count, e.g. after the
      // grid was rebound with fewer rows, gives null with the column left empty.
      if (!(menu.Items[0].Tag is CellLocation loc) || loc.RowIndex < 0 || loc.RowIndex >= Dgv.Rows.Count)
      {
        return null;
      }

      // The column name goes back through out, so callers choose the filter member or hide kind by
      // name.
      column = Dgv.Columns[loc.ColumnIndex].Name;
      // A row whose bound item is not a DecodeRecord also gives null.
      return Dgv.Rows[loc.RowIndex].DataBoundItem as DecodeRecord;
    }

    private static HiddenKind? HiddenKindOf(string column)
    {
      // Dxcc and Country share one hide list, and State and StateName another, because each pair
      // hides by the same record id.
      switch (column)
      {
        case "InstanceName":
          return HiddenKind.Sources;
        case "Dxcc":
        case "Country":
          return HiddenKind.Dxccs;
        case "State":
        case "StateName":
          return HiddenKind.States;
        case "Cont":
          return HiddenKind.Conts;
        case "Callsign":
          return HiddenKind.Calls;
        default:
          return null;
      }
    }

    /// <summary>
    /// Filters by the clicked cell's value, or with set false clears the filter of its column.
    /// </summary>
    private void FilterByCell(ContextMenuStrip menu, bool set)
    {
      var rec = CellRecord(menu, out var column);
      if (rec == null)
      {
        return;
      }

      // The column name chooses the filter member; columns with no case return before
      // ApplyColumnFilter, so nothing is applied again.
      switch (column)
      {
        case "InstanceName":
          filter.Source = set ? new Source { Id = rec.Instance_id, Name = rec.InstanceName } : new Source();
          break;
        case "CQType":
          filter.CQ = set ? new CQ { Id = rec.Cq_id, Name = rec.CQVal } : new CQ();
          break;
        case "BandVal":
          filter.Band = set ? new Band { Id = rec.Band_id, Name = rec.BandVal } : new Band();
          break;
        case "ModeVal":
          filter.Mode = set ? new Mode { Id = rec.Mode_id, Name = rec.ModeVal } : new Mode();
          break;
        case "Callsign":
          // With set true on a Callsign cell the filter takes rec.Callsign; with set false the
          // filter is cleared to string.Empty.
          filter.Callsign = set ? rec.Callsign : string.Empty;
          break;
        case "Dxcc":
        case "Country":
          filter.Dxcc = set ? new DxccCountry { Id = rec.Dxcc_id, Name = rec.DxccName } : new DxccCountry();
          break;
        case "State":
        case "StateName":
          filter.State = set ? new State { Id = rec.State_id, Code = rec.StateCode, Name = rec.StateName } : new State();
          break;
        case "Cont":
          filter.Continent = set ? rec.Cont : string.Empty;
          break;
        case "Grid":
          filter.Grid = set ? rec.Grid : string.Empty;
          break;
        case "Prefix":
          filter.Prefix = set ? rec.Prefix : string.Empty;
          break;
        case "CQZ":
          filter.CqZone = set ? rec.CQZ : 0;
          break;
        default:
          return;
      }

      // No change is passed because the switch has already written the filter; the call only syncs
      // the combos and applies.
      ApplyColumnFilter();
    }

    #endregion

    #region View and file menus

    /// <summary>
    /// Empties the view: only decodes newer than now are shown until Refresh.
    /// </summary>
    private void TsMnuViewClear_Click(object sender, EventArgs e) => ChangeFilter(() => filter.TempClearTimeStamp = UnixTimeLib.NowUtcUnixSeconds());

    /// <summary>
    /// A stamp of 0 lifts the view clearing, so decodes from before the Clear show again.
    /// </summary>
    private void TsMnuViewRefresh_Click(object sender, EventArgs e) => ChangeFilter(() => filter.TempClearTimeStamp = 0);

    private void TsMnuViewRecordsCount_Click(object sender, EventArgs e)
    {
      // recordsMenu maps each menu item to a row count; a sender that is not in the map changes
      // nothing.
      if (sender is ToolStripMenuItem item && recordsMenu.TryGetValue(item, out var rows))
      {
        filter.Rows = rows;
        SetRecordsMenu();
        FilterApply();
      }
    }

    private void SetRecordsMenu()
    {
      foreach (var pair in recordsMenu)
      {
        // Only the item whose count equals filter.Rows is checked; if no item matches, all of them
        // end up unchecked.
        pair.Key.Checked = pair.Value == filter.Rows;
      }
    }

    /// <summary>
    /// Opens the export folder, or the program's output folder while none is set.
    /// </summary>
    private void TsMnuFileDatabaseOpenExportDir_Click(object sender, EventArgs e)
    {
      // A null or empty export directory falls back to appArgs.OutDir.
      var dir = string.IsNullOrEmpty(settings.Exporting.Dir) ? appArgs.OutDir : settings.Exporting.Dir;

      try
      {
        // UseShellExecute hands the folder to the shell to open; a failure is logged only.
        Process.Start(new ProcessStartInfo { FileName = dir, UseShellExecute = true });
      }
      catch (Exception ex)
      {
        Nlog.Error(ex);
      }
    }

    private void TsMnuLayoutResizeColumns_Click(object sender, EventArgs e)
    {
      // ResizeDgvColumns sets restoringColumns, so the width events save nothing; the layout is
      // saved once here, after all the widths have changed.
      ResizeDgvColumns(Dgv, true);
      settings.Layout.DataGridColStates = SaveDgvCols(Dgv);
    }

    private void TsMnuHideColumn_Click(object sender, EventArgs e)
    {
      if (CmsHeader.Items[0].Tag is CellLocation loc && loc.ColumnIndex >= 0)
      {
        // A hidden column is saved to the layout at once and published, so an open columns dialog
        // unchecks it.
        Dgv.Columns[loc.ColumnIndex].Visible = false;
        settings.Layout.DataGridColStates = SaveDgvCols(Dgv);
        RefreshColumnsList();
      }
    }

    private void TsMnuSelectColumns_Click(object sender, EventArgs e)
    {
      // The columns are published after the dialog is opened, so a dialog that subscribed while
      // loading receives them and fills its list.
      OpenSelectColumnsForm();
      RefreshColumnsList();
    }

    #endregion

    #region Debug buttons

    // The debug panel's buttons: no code in the program says what they did (their test-data
    // library is not part of it), so each only logs its click. The panel is hidden.

    private void Button1_Click(object sender, EventArgs e) => Nlog.Debug("{0} : no job", nameof(Button1_Click));

    /// <summary>
    /// Like Button1, each debug handler writes a log entry carrying its own method name through
    /// nameof.
    /// </summary>
    private void Button2_Click(object sender, EventArgs e) => Nlog.Debug("{0} : no job", nameof(Button2_Click));

    private void Button3_Click(object sender, EventArgs e) => Nlog.Debug("{0} : no job", nameof(Button3_Click));

    private void Button4_Click(object sender, EventArgs e) => Nlog.Debug("{0} : no job", nameof(Button4_Click));

    private void Button5_Click(object sender, EventArgs e) => Nlog.Debug("{0} : no job", nameof(Button5_Click));

    private void BtnAddRows_Click(object sender, EventArgs e) => Nlog.Debug("{0} : no job", nameof(BtnAddRows_Click));

    #endregion
  }
}
