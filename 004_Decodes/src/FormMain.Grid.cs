using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GALNONIX.Common;
using static GALNONIX.Common.DecodesLib;
using static GALNONIX.Common.MiscLibrary;

namespace Decodes
{
  public partial class FormMain
  {
    private readonly DataGridColProperties dgvColProperties = new DataGridColProperties();
    private readonly Dictionary<string, string> decodeDescriptions = ReflectionHelper.GetDescriptionAttributes(typeof(DecodeRecord));

    /// <summary>
    /// Set while a saved layout is put on the grid, so its column events do not save it back.
    /// </summary>
    private bool restoringColumns;

    private static readonly string[] FilterAndHideColumns = { "InstanceName", "Callsign", "Dxcc", "Country", "State", "StateName", "Cont" };
    private static readonly string[] Group2Columns = { "CQType", "BandVal", "ModeVal" };
    private static readonly string[] Group3Columns = { "Grid", "Prefix", "CQZ" };

    /// <summary>
    /// One column per browsable DecodeRecord property, in declaration order, which is the order
    /// the saved layouts index.
    /// </summary>
    private void CreateDgvColumns()
    {
      Dgv.AutoGenerateColumns = false;

      foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(typeof(DecodeRecord)))
      {
        if (!property.IsBrowsable)
        {
          continue;
        }

        DataGridViewColumn column = property.PropertyType == typeof(bool)
          ? new DataGridViewCheckBoxColumn()
          : new DataGridViewTextBoxColumn();
        column.DataPropertyName = property.Name;
        column.Name = property.Name;
        column.SortMode = DataGridViewColumnSortMode.NotSortable;
        Dgv.Columns.Add(column);
      }
    }

    /// <summary>
    /// A column takes the name, header, tooltip and alignment of the DataGridColProperty whose
    /// description is its property's description.
    /// </summary>
    private void Dgv_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
    {
      var description = ReflectionHelper.DiscriptionValue(decodeDescriptions, e.Column.DataPropertyName);
      var properties = dgvColProperties.List.FirstOrDefault(p => p.Description.Length > 0 && p.Description == description);

      if (properties == null)
      {
        return;
      }

      e.Column.Name = properties.Name;
      e.Column.HeaderText = properties.HeaderText;
      e.Column.ToolTipText = properties.TooltipText;
      e.Column.HeaderCell.Style.Alignment = properties.HeaderAlign;
      e.Column.DefaultCellStyle.Alignment = properties.CellAlign;
    }

    /// <summary>
    /// Visibility, width and display order of each column from a saved layout; a layout with fewer
    /// entries than columns leaves the rest as they are.
    /// </summary>
    private void RestoreDgvCols(DataGridView dgv, DataGridColStates states)
    {
      if (states == null)
      {
        return;
      }

      restoringColumns = true;
      var count = Math.Min(states.List.Count, dgv.Columns.Count);

      for (var i = 0; i < count; i++)
      {
        dgv.Columns[i].Visible = states.List[i].Visible;
        if (states.List[i].Width > 0)
        {
          dgv.Columns[i].Width = states.List[i].Width;
        }
      }

      // Set from the leftmost place on, so each column lands where the layout put it.
      foreach (var i in Enumerable.Range(0, count).OrderBy(i => states.List[i].DisplayIndex))
      {
        dgv.Columns[i].DisplayIndex = Math.Min(states.List[i].DisplayIndex, dgv.Columns.Count - 1);
      }

      restoringColumns = false;
    }

    private static DataGridColStates SaveDgvCols(DataGridView dgv) => DataGridColStates.Save(dgv);

    /// <summary>
    /// toContent fits each shown column to its header and cells; otherwise a column is only
    /// widened where its header would be cut.
    /// </summary>
    private void ResizeDgvColumns(DataGridView dgv, bool toContent)
    {
      restoringColumns = true;

      foreach (DataGridViewColumn column in dgv.Columns)
      {
        if (!column.Visible)
        {
          continue;
        }

        column.Width = toContent
          ? column.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true)
          : Math.Max(column.Width, column.GetPreferredWidth(DataGridViewAutoSizeColumnMode.ColumnHeader, true));
      }

      restoringColumns = false;
    }

    /// <summary>
    /// Makes the window as wide as the shown columns plus padding pixels.
    /// </summary>
    private void NewClientSize(int padding)
    {
      var width = Dgv.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Sum(c => c.Width) + padding;
      ClientSize = new Size(width, ClientSize.Height);
    }

    /// <summary>
    /// Hands the grid's columns to the columns dialog.
    /// </summary>
    private void RefreshColumnsList()
    {
      hub.Publish(new EventColumnsChanged { DgvCols = Dgv.Columns });
    }

    private void Dgv_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
    {
      if (!restoringColumns)
      {
        settings.Layout.DataGridColStates = SaveDgvCols(Dgv);
      }
    }

    private void Dgv_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
    {
      if (!restoringColumns)
      {
        settings.Layout.DataGridColStates = SaveDgvCols(Dgv);
      }
    }

    /// <summary>
    /// After the user changed the columns in the grid, an open columns dialog is told.
    /// </summary>
    private void Dgv_Validated(object sender, EventArgs e)
    {
      RefreshColumnsList();
    }

    /// <summary>
    /// The filtered statistics count the rows now shown.
    /// </summary>
    private void Dgv_DataSourceChanged(object sender, EventArgs e)
    {
      if (settings.Layout.StatisticsVisible && Dgv.DataSource is List<DecodeRecord> shown)
      {
        UpdateStatisticsFilteredView(shown);
      }
    }

    // The grid is a read-only view: binding, clicks and selection leave no row selected.

    private void Dgv_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
    {
      Dgv.ClearSelection();
    }

    private void Dgv_SelectionChanged(object sender, EventArgs e)
    {
      Dgv.ClearSelection();
    }

    private void Dgv_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      Dgv.ClearSelection();
    }

    private void Dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex >= 0)
      {
        OpenCallsignDataForm();
      }
    }

    /// <summary>
    /// The header menu on a column header; on a cell, the menu of its column's kind. The cell
    /// goes into the menu's first item's Tag, where the menu handlers read it.
    /// </summary>
    private void Dgv_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
    {
      if (e.ColumnIndex < 0)
      {
        return;
      }

      if (e.RowIndex < 0)
      {
        CmsHeader.Items[0].Tag = new CellLocation(e.RowIndex, e.ColumnIndex);
        e.ContextMenuStrip = CmsHeader;
        return;
      }

      var name = Dgv.Columns[e.ColumnIndex].Name;
      var menu = FilterAndHideColumns.Contains(name) ? CmsCellFilterAndHide
        : Group2Columns.Contains(name) ? CmsCellGroup2
        : Group3Columns.Contains(name) ? CmsCellGroup3
        : null;

      if (menu != null)
      {
        menu.Items[0].Tag = new CellLocation(e.RowIndex, e.ColumnIndex);
        // The QRZ page and Send Callsign act on a callsign: offered on the Callsign column only.
        TsMnuFHBrowser.Available = TsMnuFHTextMessage.Available = name == "Callsign";
        e.ContextMenuStrip = menu;
      }
    }

    /// <summary>
    /// Mono's DataGridView never asks for a cell's context menu, so there a right click on a cell
    /// or a column header opens the menu Dgv_CellContextMenuStripNeeded chooses.
    /// </summary>
    private void DgvMonoContextMenu(object sender, DataGridViewCellMouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
      {
        return;
      }

      var args = new DataGridViewCellContextMenuStripNeededEventArgs(e.ColumnIndex, e.RowIndex);
      Dgv_CellContextMenuStripNeeded(Dgv, args);
      args.ContextMenuStrip?.Show(Cursor.Position);
    }

    /// <summary>
    /// The alerts rating is drawn as one bar per alert.
    /// </summary>
    private void Dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      if (e.RowIndex < 0 || e.ColumnIndex < 0 || Dgv.Columns[e.ColumnIndex].Name != "Rating")
      {
        return;
      }

      e.PaintBackground(e.CellBounds, false);
      if (e.Value is int rating && rating > 0)
      {
        using (var brush = new SolidBrush(Color.ForestGreen))
        {
          PaintRating(rating, e, brush);
        }
      }

      e.Handled = true;
    }
  }
}
