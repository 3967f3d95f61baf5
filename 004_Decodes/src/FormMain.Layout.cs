/*
 * Resets, loads and saves the layout held in settings.Layout: the grid column states, the window
 * position and size, and filter panel visibility. Layouts are stored as binary .layout files in
 * layoutDir. Each reset replaces the column states with a preset built for Dgv's current font. It
 * then reapplies them while grid layout is suspended, resizes the columns and calls
 * NewClientSize(20). Save, load and manage reuse the FormManageFiles dialog the same way filters
 * do, ignoring "~lastsession.layout".
 */
using GALNONIX.Common;
using GALNONIX.Common.Files;
using GALNONIX.Core;
using GALNONIX.Core.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Decodes
{
  public partial class FormMain
  {
    /// <summary>
    /// The six LayoutDefault methods differ only in which DataGridColStates preset they install.
    /// </summary>
    private void LayoutDefaultAll()
    {
      settings.Layout.DataGridColStates = DataGridColStates.Default(Dgv.Font);
      // Column changes are made while layout is suspended so the grid lays out once, at
      // ResumeLayout.
      Dgv.SuspendLayout();
      RestoreDgvCols(Dgv, settings.Layout.DataGridColStates);
      ResizeDgvColumns(Dgv, false);
      Dgv.ResumeLayout();
      NewClientSize(20);
    }

    private void LayoutDefaultCallOnly()
    {
      settings.Layout.DataGridColStates = DataGridColStates.DefaultCallOnly(Dgv.Font);
      Dgv.SuspendLayout();
      RestoreDgvCols(Dgv, settings.Layout.DataGridColStates);
      ResizeDgvColumns(Dgv, false);
      Dgv.ResumeLayout();
      NewClientSize(20);
    }

    private void LayoutDefaultMin()
    {
      settings.Layout.DataGridColStates = DataGridColStates.DefaultMin(Dgv.Font);
      Dgv.SuspendLayout();
      RestoreDgvCols(Dgv, settings.Layout.DataGridColStates);
      ResizeDgvColumns(Dgv, false);
      Dgv.ResumeLayout();
      NewClientSize(20);
    }

    private void LayoutDefaultMinExch()
    {
      settings.Layout.DataGridColStates = DataGridColStates.DefaultMinExch(Dgv.Font);
      Dgv.SuspendLayout();
      RestoreDgvCols(Dgv, settings.Layout.DataGridColStates);
      ResizeDgvColumns(Dgv, false);
      Dgv.ResumeLayout();
      NewClientSize(20);
    }

    private void LayoutDefaultTriggered()
    {
      settings.Layout.DataGridColStates = DataGridColStates.DefaultTriggered(Dgv.Font);
      Dgv.SuspendLayout();
      RestoreDgvCols(Dgv, settings.Layout.DataGridColStates);
      ResizeDgvColumns(Dgv, false);
      Dgv.ResumeLayout();
      NewClientSize(20);
    }

    private void LayoutDefaultTriggeredExch()
    {
      settings.Layout.DataGridColStates = DataGridColStates.DefaultTriggeredExch(Dgv.Font);
      Dgv.SuspendLayout();
      RestoreDgvCols(Dgv, settings.Layout.DataGridColStates);
      ResizeDgvColumns(Dgv, false);
      Dgv.ResumeLayout();
      NewClientSize(20);
    }

    private void LayoutLoad()
    {
      var args = new FormManageFilesArgs
      {
        FormTitle = "Load Layout Files",
        FileExtensionMask = "*.layout",
        TopDirectoryOnly = true,
        Directory = layoutDir,
        IgnoreFileList = new List<string> { "~lastsession.layout" },
        Hub = hub,
        DialogType = DialogType.Open,
        FileType = FileType.Layout,
        HelpFile = Properties.HelpResources.HelpFile,
        HelpTopic = Properties.HelpResources.T_ManageSavedLayouts
      };
      OpenChildForm<FormManageFiles>("LayoutsLoadDialog", this, true, true, args);
    }

    /// <summary>
    /// A missing file returns quietly with no message and no MRU change. If the read fails, load
    /// stays null, so the file is deleted and removed from the MRU list. If applying fails after a
    /// good read, the file is kept and settings.Layout keeps the loaded object.
    /// </summary>
    private void LayoutLoad(FileInfo file, bool add2mru = true, bool showError = true)
    {
      if (!file.Exists)
      {
        return;
      }

      DecodesHistoryLayout load = null;
      try
      {
        load = GALNONIX.Core.Serialization.Binary.ReadFromFile<DecodesHistoryLayout>(file, true);
        // Assigned before the grid and window are updated because the following steps read their
        // values from settings.Layout.
        settings.Layout = load;
        SuspendLayout();
        Dgv.SuspendLayout();
        RestoreDgvCols(Dgv, settings.Layout.DataGridColStates);
        Dgv.ResumeLayout();
        RefreshColumnsList();

        // Window location and size come from the file, and the filter panel is shown or hidden to
        // match it.
        Location = settings.Layout.WindowLayout.Location;
        Size = settings.Layout.WindowLayout.Size;
        ShowFilterPanel(settings.Layout.PanelFilterVisible);
        ResumeLayout();
        if (add2mru)
        {
          mruLayoutList.AddFile(file, settings.Layout.Description);
        }
      }
      catch (Exception ex)
      {
        Nlog.Error(ex);
        if (load == null)
        {
          file.Delete();
          mruLayoutList.RemoveFile(file);
        }
        if (showError)
        {
          MsgBox.ReadFileFail(file, ex);
        }
      }
    }

    private void LayoutSave()
    {
      // Captures the current window bounds and column states into settings.Layout before the
      // dialog opens, so what gets saved is the live state. Size uses RestoreBounds when the
      // window is not in Normal state.
      settings.Layout.WindowLayout.Location = Location;
      settings.Layout.WindowLayout.Size = WindowState == FormWindowState.Normal ? Size : RestoreBounds.Size;
      settings.Layout.DataGridColStates = SaveDgvCols(Dgv);
      var args = new FormManageFilesArgs
      {
        FormTitle = "Save Layout File",
        FileExtensionMask = "*.layout",
        SaveFileExtension = ".layout",
        TopDirectoryOnly = true,
        Directory = layoutDir,
        IgnoreFileList = new List<string> { "~lastsession.layout" },
        Hub = hub,
        DialogType = DialogType.Save,
        FileType = FileType.Layout,
        HelpFile = Properties.HelpResources.HelpFile,
        HelpTopic = Properties.HelpResources.T_ManageSavedLayouts
      };
      OpenChildForm<FormManageFiles>("LayoutsSaveDialog", this, true, true, args);
    }

    private void LayoutSave(FileInfo file, string description, bool add2mru)
    {
      // The description is stored in the layout itself before writing and is also the text shown
      // in the MRU list.
      settings.Layout.Description = description;
      GALNONIX.Core.Serialization.Binary.WriteToFile(file, settings.Layout, true);
      if (add2mru)
      {
        mruLayoutList.AddFile(file, settings.Layout.Description);
      }
    }

    private void LayoutManage()
    {
      // DialogType.Delete turns the shared dialog into the layout manager.
      var args = new FormManageFilesArgs
      {
        FormTitle = "Manage Layout Files",
        FileExtensionMask = "*.layout",
        TopDirectoryOnly = true,
        Directory = layoutDir,
        IgnoreFileList = new List<string> { "~lastsession.layout" },
        Hub = hub,
        DialogType = DialogType.Delete,
        FileType = FileType.Layout,
        HelpFile = Properties.HelpResources.HelpFile,
        HelpTopic = Properties.HelpResources.T_ManageSavedLayouts
      };
      OpenChildForm<FormManageFiles>("LayoutsManageDialog", this, true, true, args);
    }
  }
}
