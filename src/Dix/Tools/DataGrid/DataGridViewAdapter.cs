/*
 * Binds a DataGridView to an IDataCollectionAdapter in both directions. ConfigureGrid must run
 * first: it sets itself as the collection's GridAdapter, builds unsortable columns from
 * ColumnInfos, hooks the grid events and fills the cells. User edits flow back to the collection,
 * which decides in CellBeginEdit whether a cell may change. The updating flag keeps
 * UpdateDisplay's own writes from being sent back.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TordeRio.Dix.Tools.DataGrid
{
  /// <summary>
  /// Shows an IDataCollectionAdapter in a DataGridView: columns from its ColumnInfos, one row per
  /// item; edited cells (check boxes at once) are written back through SetCellValue and ValueChanged.
  /// </summary>
  [ComVisible(false)]
  public class DataGridViewAdapter : IDataGridAdapter
  {
    private readonly DataGridView grid;
    private IDataCollectionAdapter collection;
    private bool updating;

    public DataGridViewAdapter(DataGridView grid)
    {
      this.grid = grid;
    }

    public void ConfigureGrid(IDataCollectionAdapter collection)
    {
      this.collection = collection;
      collection.GridAdapter = this;

      // Columns come only from ColumnInfos, and with AllowUserToAddRows off each grid row maps to
      // one collection item; UpdateDisplay and the event handlers rely on this for their row
      // indices.
      grid.AutoGenerateColumns = false;
      grid.DataSource = null;
      grid.AllowUserToAddRows = false;
      grid.Rows.Clear();
      grid.Columns.Clear();
      foreach (DataGridColumnInfo ci in collection.ColumnInfos)
      {
        DataGridViewColumn column;
        if (ci.Type == typeof(bool))
        {
          column = new DataGridViewCheckBoxColumn();
        }
        else
        {
          column = new DataGridViewTextBoxColumn();
        }
        column.Name = ci.Key;
        column.HeaderText = ci.Caption;
        column.Width = ci.Width;
        column.ReadOnly = ci.ReadOnly;
        column.SortMode = DataGridViewColumnSortMode.NotSortable;
        grid.Columns.Add(column);
      }

      grid.CellContentClick += Grid_CellContentClick;
      grid.CellBeginEdit += Grid_CellBeginEdit;
      grid.CellValueChanged += Grid_CellValueChanged;

      UpdateDisplay();
    }

    /// <summary>
    /// Puts the first editable cell into edit mode, so the first click on a check box toggles it.
    /// </summary>
    public void BeginEditWorkaround()
    {
      if (grid.Rows.Count == 0)
      {
        return;
      }
      // Only the first row is used; with no editable column the method does nothing.
      foreach (DataGridViewColumn column in grid.Columns)
      {
        if (!column.ReadOnly)
        {
          grid.CurrentCell = grid.Rows[0].Cells[column.Index];
          grid.BeginEdit(true);
          return;
        }
      }
    }

    public void UpdateDisplay()
    {
      if (collection == null)
      {
        return;
      }
      updating = true;
      try
      {
        // Rows are rebuilt only when the count differs. For example, 3 items already shown in 3
        // rows keep their rows, and only the changed values are written.
        if (grid.Rows.Count != collection.Count)
        {
          grid.Rows.Clear();
          if (collection.Count > 0)
          {
            grid.Rows.Add(collection.Count);
          }
        }
        for (int row = 0; row < collection.Count; row++)
        {
          for (int col = 0; col < grid.Columns.Count; col++)
          {
            object value = collection.GetCellValue(row, col);
            // Only differing values are assigned, so unchanged cells are not set again.
            if (!Equals(grid.Rows[row].Cells[col].Value, value))
            {
              grid.Rows[row].Cells[col].Value = value;
            }
          }
        }
      }
      finally
      {
        // Reset in finally so that an exception from the collection cannot leave user edits
        // ignored afterwards.
        updating = false;
      }
    }

    /// <summary>
    /// Raised after the click has toggled the check box; Mono raises no dirty state for that toggle.
    /// </summary>
    private void Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      if (grid.CurrentCell is DataGridViewCheckBoxCell)
      {
        grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
      }
    }

    private void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      if (e.RowIndex < 0 || e.ColumnIndex < 0)
      {
        return;
      }
      // Both checks must pass; if either refuses, the edit is cancelled before the cell changes.
      if (!collection.CanEditValue(e.RowIndex, e.ColumnIndex) || !collection.IsValueEditable(e.RowIndex, e.ColumnIndex))
      {
        e.Cancel = true;
      }
    }

    private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      // Header cells report index -1, and the updating flag drops the events raised by
      // UpdateDisplay's own writes.
      if (updating || e.RowIndex < 0 || e.ColumnIndex < 0)
      {
        return;
      }
      collection.SetCellValue(e.RowIndex, e.ColumnIndex, grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
      collection.ValueChanged(e.RowIndex, e.ColumnIndex);
      // Redisplays after the write-back, so the grid shows whatever the collection now holds,
      // including cells that ValueChanged may have altered.
      UpdateDisplay();
    }
  }
}
