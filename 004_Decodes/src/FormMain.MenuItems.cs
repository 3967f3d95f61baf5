/*
 * Click handlers for the main menu, each forwarding to a helper defined elsewhere in FormMain. The
 * toggle items pass their own Checked value as it stands when the handler runs. Two handlers also
 * publish an event on hub after opening a window.
 */
using GALNONIX.Common;
using System;

namespace Decodes
{
  public partial class FormMain
  {
    private void TsMnuFileDatabaseBackup_Click(object sender, EventArgs e)
    {
      ShowBackupDialog();
    }

    private void TsMnuFileDatabaseExport_Click(object sender, EventArgs e)
    {
      OpenMaintenanceForm();
    }

    private void TsMnuFileExit_Click(object sender, EventArgs e)
    {
      // Closes the main form, which ends the application's main window.
      Close();
    }

    private void TsMnuFilterSave_Click(object sender, EventArgs e)
    {
      FilterSave(true);
    }

    private void TsMnuFilterLoad_Click(object sender, EventArgs e)
    {
      FilterLoad(true);
    }

    private void TsMnuFilterManage_Click(object sender, EventArgs e)
    {
      FilterManage();
    }

    /// <summary>
    /// Clearing band and mode maps to ClearCombosGroup2; clearing callsign and location maps to
    /// ClearCombosGroup3.
    /// </summary>
    private void TsMnuFilterClearBandMode_Click(object sender, EventArgs e)
    {
      ClearCombosGroup2();
    }

    private void TsMnuFilterClearCallsignLocation_Click(object sender, EventArgs e)
    {
      ClearCombosGroup3();
    }

    private void TsMnuFilterHideB4_Click(object sender, EventArgs e)
    {
      ToggleFilterHideB4(TsMnuFilterHideB4.Checked);
    }

    private void TsMnuFilterHideIgnored_Click(object sender, EventArgs e)
    {
      ToggleFilterHideIgnored(TsMnuFilterHideIgnored.Checked);
    }

    private void TsMnuFilterHideNotEqsl_Click(object sender, EventArgs e)
    {
      ToggleFilterHideNotEqsl(TsMnuFilterHideNotEqsl.Checked);
    }

    private void TsMnuFilterHideNotLotw_Click(object sender, EventArgs e)
    {
      ToggleFilterHideNotLotw(TsMnuFilterHideNotLotw.Checked);
    }

    private void TsMnuFilterShowOnlyAlerts_Click(object sender, EventArgs e)
    {
      ToggleFilterShowOnlyAlerts(TsMnuFilterShowOnlyAlerts.Checked);
    }

    /// <summary>
    /// Opens the filter status window without activating it, then publishes the current filter.
    /// Because the publish follows the open call, a window created by that call already exists when
    /// the event is sent.
    /// </summary>
    private void TSMnuFilterFullStatus_Click(object sender, EventArgs e)
    {
      var args = new FormFilterStatusArgs
      {
        FormTitle = "DH Filter Status",
        DBDataFile = dbDataFile,
        DBLookupFile = dbLookupFile,
        Hub = hub
      };
      OpenChildForm<FormFilterStatus>("FilterStatus", this, false, true, args);
      hub.Publish(new EventDHFilterApplied { DecodesHistoryFilter = filter });
    }

    private void TsMnuFilterJTAlertEnabled_Click(object sender, EventArgs e)
    {
      ToggleFilterJTAlertEnabled(TsMnuFilterJTAlertEnabled.Checked);
    }

    private void TsMnuFilterShowOnlyCq_Click(object sender, EventArgs e)
    {
      ToggleFilterShowOnlyCq(TsMnuFilterShowOnlyCQ.Checked);
    }

    private void TsMnuHelpAbout_Click(object sender, EventArgs e)
    {
      ShowHelpAboutDialog();
    }

    private void TsMnuHelpFile_Click(object sender, EventArgs e)
    {
      ShowHelpFile();
    }

    private void TsMnuViewFilters_Click(object sender, EventArgs e)
    {
      // The filter panel follows the menu check, so the check and the panel stay in step.
      ShowFilterPanel(TsMnuViewFilters.Checked);
    }

    private void TsMnuLayoutResetDefaultAll_Click(object sender, EventArgs e)
    {
      LayoutDefaultAll();
    }

    private void TsMnuLayoutResetDefaultCallOnly_Click(object sender, EventArgs e)
    {
      LayoutDefaultCallOnly();
    }

    private void TsMnuLayoutResetDefaultMin_Click(object sender, EventArgs e)
    {
      LayoutDefaultMin();
    }

    private void TsMnuLayoutResetDefaultMinExch_Click(object sender, EventArgs e)
    {
      LayoutDefaultMinExch();
    }

    private void TsMnuLayoutResetDefaultTriggered_Click(object sender, EventArgs e)
    {
      LayoutDefaultTriggered();
    }

    private void TsMnuLayoutResetDefaultTriggeredExch_Click(object sender, EventArgs e)
    {
      LayoutDefaultTriggeredExch();
    }

    private void TsMnuLayoutLoad_Click(object sender, EventArgs e)
    {
      LayoutLoad();
    }

    private void TsMnuLayoutSave_Click(object sender, EventArgs e)
    {
      LayoutSave();
    }

    private void TsMnuLayoutManage_Click(object sender, EventArgs e)
    {
      LayoutManage();
    }

    private void TsMnuViewStatistics_Click(object sender, EventArgs e)
    {
      // Statistics visibility follows the menu check; ChildFormClosing clears that check when the
      // statistics window closes.
      ShowStatisticsForm(TsMnuViewStatistics.Checked);
    }

    private void TsMnuFileSettings_Click(object sender, EventArgs e)
    {
      // OpenChildForm uses Show, not ShowDialog, so the columns event is published as soon as the
      // settings window appears, not after it closes.
      OpenSettingsForm();
      hub.Publish(new EventColumnsChanged { DgvCols = Dgv.Columns });
    }
  }
}
