/*
 * Saves and loads the main form's decode-history filter as binary .filter files in filterDir, with
 * a second set of overloads that open the shared FormManageFiles child dialog for save, load and
 * delete. Loading swaps in a new filter object and moves the QueryChanged handler from the old
 * object to the new one. It then syncs the filter menus and combo boxes and prunes hidden callsign
 * and source ids the database no longer resolves. The filter is applied only at the end. All three
 * dialogs leave "~lastsession.filter" out of their file lists.
 */
using GALNONIX.Common;
using GALNONIX.Common.Files;
using GALNONIX.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Decodes
{
  public partial class FormMain
  {
    /// <summary>
    /// Opens the save dialog with the current filter description filled in; this overload writes no
    /// file itself.
    /// </summary>
    private void FilterSave(bool add2mru = true)
    {
      var args = new FormManageFilesArgs
      {
        FormTitle = "Save Filter File",
        FileExtensionMask = "*.filter",
        SaveFileExtension = ".filter",
        TopDirectoryOnly = true,
        Directory = filterDir,
        IgnoreFileList = new List<string> { "~lastsession.filter" },
        Hub = hub,
        DialogType = DialogType.Save,
        DescriptionFull = filter.Description,
        FileType = FileType.Filter,
        HelpFile = Properties.HelpResources.HelpFile,
        HelpTopic = Properties.HelpResources.T_ManageSavedFilters,
      };
      // The fixed id lets OpenChildForm bring back an already open save dialog instead of creating
      // a second one.
      OpenChildForm<FormManageFiles>("FiltersSaveDialog", this, true, true, args, FormStartPosition.CenterParent);
    }

    private void FilterSave(FileInfo file, string description, bool add2mru)
    {
      // The description is set on the filter before serializing so it is stored in the file and
      // matches the text added to the MRU list.
      filter.Description = description;
      GALNONIX.Core.Serialization.Binary.WriteToFile(file, filter, true);
      if (add2mru)
      {
        mruFilterList.AddFile(file, filter.Description);
      }
    }

    private void FilterLoad(bool add2mru = true)
    {
      var args = new FormManageFilesArgs
      {
        FormTitle = "Load Filter Files",
        FileExtensionMask = "*.filter",
        TopDirectoryOnly = true,
        Directory = filterDir,
        IgnoreFileList = new List<string> { "~lastsession.filter" },
        Hub = hub,
        DialogType = DialogType.Open,
        FileType = FileType.Filter,
        HelpFile = Properties.HelpResources.HelpFile,
        HelpTopic = Properties.HelpResources.T_ManageSavedFilters
      };
      OpenChildForm<FormManageFiles>("FiltersLoadDialog", this, true, true, args);
    }

    /// <summary>
    /// Falls back to a new default DecodesHistoryFilter when the file is missing or cannot be read,
    /// so filter is never left null. An unreadable file is deleted and dropped from the MRU list,
    /// so it is not offered again.
    /// </summary>
    private void FilterLoad(FileInfo file, bool add2mru = true, bool showError = true)
    {
      DecodesHistoryFilter load = null;

      if (file.Exists)
      {
        try
        {
          load = GALNONIX.Core.Serialization.Binary.ReadFromFile<DecodesHistoryFilter>(file, true);
          // Zeroes the stored TempClearTimeStamp so that value from the file is not carried into
          // the current session.
          load.TempClearTimeStamp = 0;
        }
        catch (Exception ex)
        {
          Nlog.Error(ex);
          file.Delete();
          mruFilterList.RemoveFile(file);
          if (showError)
          {
            MsgBox.ReadFileFail(file, ex);
          }
        }
      }

      try
      {
        if (load == null)
        {
          load = new DecodesHistoryFilter();
        }

        // The handler is detached from the outgoing filter before the swap and reattached only
        // after menus, combos and hidden lists are adjusted. Any QueryChanged raised in between is
        // not handled, and the single Apply call below runs the query once.
        filter.QueryChanged -= OnQueryChanged;
        filter = load;
        // The "Default" alert entry always comes from the current settings, overriding whatever
        // the loaded file held.
        filter.AlertsEnabledNew["Default"] = settings.AlertsEnabledNew["Default"];
        SetFilterMenus();
        SetFilterCombos();
        RemoveInvalidHiddenCallsigns(filter.HiddenCallsigns);
        RemoveInvalidHiddenSources(filter.HiddenSources);
        filter.QueryChanged += OnQueryChanged;
        filter.Apply("FilterLoad");
        if (add2mru)
        {
          mruFilterList.AddFile(file, filter.Description);
        }
      }
      catch (Exception ex)
      {
        Nlog.Error(ex);
        if (showError)
        {
          MsgBox.ReadFileFail(file, ex);
        }
      }
    }

    /// <summary>
    /// Removes ids whose db.CallsignValue is null, empty or whitespace, for example {5, 9} with no
    /// value for 9 becomes {5}. Bad ids are gathered first and removed in a second loop because
    /// removing from a collection while enumerating it throws.
    /// </summary>
    private void RemoveInvalidHiddenCallsigns(ICollection<int> hiddenCallsigns)
    {
      // An empty set returns at once and skips the database lookups.
      if (hiddenCallsigns.Count <= 0)
      {
        return;
      }

      var invalidCallsigns = new List<int>();

      foreach (var id in hiddenCallsigns)
      {
        if (string.IsNullOrWhiteSpace(db.CallsignValue(id)))
        {
          invalidCallsigns.Add(id);
        }
      }

      foreach (var id in invalidCallsigns)
      {
        hiddenCallsigns.Remove(id);
        Nlog.Debug($"Remove invalid Callsign id : {id}");
      }
      invalidCallsigns.Clear();
      invalidCallsigns = null;
    }

    /// <summary>
    /// Same pruning as for callsigns, but an id counts as invalid when db.InstName returns null,
    /// empty or whitespace.
    /// </summary>
    private void RemoveInvalidHiddenSources(ICollection<int> hiddenSources)
    {
      if (hiddenSources.Count <= 0)
      {
        return;
      }

      var invalidSources = new List<int>();

      foreach (var id in hiddenSources)
      {
        if (string.IsNullOrWhiteSpace(db.InstName(id)))
        {
          invalidSources.Add(id);
        }
      }

      foreach (var id in invalidSources)
      {
        hiddenSources.Remove(id);
        Nlog.Debug($"Remove invalid Source id : {id}");
      }
      invalidSources.Clear();
      invalidSources = null;
    }

    private void FilterManage()
    {
      // DialogType.Delete makes this the manage dialog; it shares the directory, mask and ignore
      // list with the save and load dialogs.
      var args = new FormManageFilesArgs
      {
        FormTitle = "Manage Filter Files",
        FileExtensionMask = "*.filter",
        TopDirectoryOnly = true,
        Directory = filterDir,
        IgnoreFileList = new List<string> { "~lastsession.filter" },
        Hub = hub,
        DialogType = DialogType.Delete,
        FileType = FileType.Filter,
        HelpFile = Properties.HelpResources.HelpFile,
        HelpTopic = Properties.HelpResources.T_ManageSavedFilters
      };
      OpenChildForm<FormManageFiles>("FiltersManageDialog", this, true, true, args);
    }

    /// <summary>
    /// Copies each filter flag onto its checkable menu item, then refreshes the status display.
    /// </summary>
    private void SetFilterMenus()
    {
      TsMnuFilterHideB4.Checked = filter.HideB4;
      TsMnuFilterHideIgnored.Checked = filter.HideIgnored;
      TsMnuFilterHideNotEqsl.Checked = filter.HideNotEqsl;
      TsMnuFilterHideNotLotw.Checked = filter.HideNotLotw;
      TsMnuFilterShowOnlyAlerts.Checked = filter.ShowOnlyAlerts;
      TsMnuFilterShowOnlyCQ.Checked = filter.ShowOnlyCQ;
      TsMnuFilterJTAlertEnabled.Checked = filter.EnabledAlertsOnly;
      ShowFilterStatus();
    }

    private void SetFilterCombos()
    {
      // CqZone and State are converted with ToString so they can be matched against the combo
      // text. Source, band and mode pass false as the third argument, unlike the other calls.
      TrySetComboSelected(CboFilterCQ, filter.CQ.Name);
      TrySetComboSelected(CboFilterSource, filter.Source.Name, false);
      TrySetComboSelected(CboFilterBand, filter.Band.Name, false);
      TrySetComboSelected(CboFilterMode, filter.Mode.Name, false);
      TrySetComboSelected(CboFilterCallsign, filter.Callsign);
      TrySetComboSelected(CboFilterCont, filter.Continent);
      TrySetComboSelected(CboFilterCqZone, filter.CqZone.ToString());
      TrySetComboSelected(CboFilterDxccName, filter.Dxcc.Name);
      TrySetComboSelected(CboFilterGrid, filter.Grid);
      TrySetComboSelected(CboFilterPrefix, filter.Prefix);
      TrySetComboSelected(CboFilterStateCode, filter.State.ToString());
    }
  }
}
