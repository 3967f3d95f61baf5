/*
 * Fills ComboBoxEx controls from database lists and creates SQLite data and lookup files from
 * embedded create scripts.
 */
using GALNONIX.Common.DB;
using GALNONIX.Common.Files;
using GALNONIX.CommonControls.ComboBoxEx;
using GALNONIX.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Decodes
{
  public partial class FormMain
  {
    /// <summary>
    /// The list is rebound only when its count differs from the combo's item count, so a changed
    /// list with the same count is not rebound. After rebinding, the previous selection is restored
    /// by exact text, or cleared when that text is absent.
    /// </summary>
    private static void UpdateCombo<T>(ComboBoxEx comboBox, IReadOnlyCollection<T> list, string lastSelected)
    {
      SynchronizeInvoke.Invoke(comboBox, () =>
      {
        if (list != null)
        {
          if (comboBox.Items.Count != list.Count)
          {
            comboBox.BeginUpdate();
            comboBox.DataSource = list;
            comboBox.EndUpdate();
            comboBox.Enabled = true;
            var lastSelectedIndex = comboBox.FindStringExact(lastSelected);
            if (lastSelectedIndex >= 0)
            {
              comboBox.SelectedIndex = lastSelectedIndex;
            }
            else
            {
              comboBox.SelectedIndex = -1;
            }
          }
        }

      });
    }

    private static void PopulateDbListCombo<T>(ComboBoxEx combo, long newCount, string lastSelected, Func<List<T>> dbList)
    {

      // Skips the database query when the combo already holds newCount items. The newCount != 0
      // test means an empty combo with a count of 0 still queries, for example 0 items and
      // newCount 0 still runs dbList.
      if (combo.Items.Count == newCount && newCount != 0)
      {
        return;
      }

      MethodName.Show(nameof(PopulateDbListCombo));
      new Stopwatch().Start();
      UpdateCombo(combo, dbList.Invoke(), lastSelected);
    }

    /// <summary>
    /// Creates an empty file, then runs the data schema script on it. Errors are logged and
    /// rethrown so the caller decides what happens next.
    /// </summary>
    internal static void CreateSqliteDecodesFile(FileInfo file)
    {
      try
      {
        FileLib.CreateEmptyFile(file);
        using (var cn = new SQLite(file, false))
        {
          _ = cn.ExecuteNonQuery(Properties.Resources.create_data_sql);
        }
      }
      catch (Exception ex)
      {
        Nlog.Error(ex);
        throw;
      }
    }

    /// <summary>
    /// Same steps as CreateSqliteDecodesFile, but runs the lookup schema script.
    /// </summary>
    private static void CreateSqliteLookupFile(FileInfo file)
    {
      try
      {
        FileLib.CreateEmptyFile(file);
        using (var cn = new SQLite(file, false))
        {
          _ = cn.ExecuteNonQuery(Properties.Resources.create_lookup_sql);
        }
      }
      catch (Exception ex)
      {
        Nlog.Error(ex);
        throw;
      }
    }
  }
}
