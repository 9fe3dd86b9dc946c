using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools.DataGrid
{
  /// <summary>
  /// Grid cells over a list of items: a cell is the item's value for the column's info. When the
  /// list implements IDataCollectionEditEvents, edits are asked and reported to it.
  /// </summary>
  [ComVisible(false)]
  public class DataListAdapter<T> : IDataCollectionAdapter where T : IDataCollectionItemAdapter
  {
    private readonly IList<T> list;
    private readonly IDataCollectionEditEvents<T> editEvents;

    public DataListAdapter(IList<T> list)
    {
      this.list = list;
      this.editEvents = list as IDataCollectionEditEvents<T>;
    }

    public IDataGridAdapter GridAdapter { get; set; }

    public DataGridColumnInfos ColumnInfos { get; set; }

    public int Count
    {
      get { return list.Count; }
    }

    public object GetCellValue(int row, int col)
    {
      return list[row].GetValue(ColumnInfos[col]);
    }

    public void SetCellValue(int row, int col, object value)
    {
      list[row].SetValue(ColumnInfos[col], value);
    }

    public bool CanEditValue(int row, int col)
    {
      return editEvents == null || editEvents.CanEditValue(list[row], ColumnInfos[col]);
    }

    public bool IsValueEditable(int row, int col)
    {
      if (ColumnInfos[col].ReadOnly)
      {
        return false;
      }
      return editEvents == null || editEvents.IsValueEditable(list[row], ColumnInfos[col]);
    }

    /// <summary>
    /// The list answers true when other rows changed too, then the grid is redrawn.
    /// </summary>
    public void ValueChanged(int row, int col)
    {
      if (editEvents != null && editEvents.ValueChanged(list[row], ColumnInfos[col]))
      {
        UpdateDisplay();
      }
    }

    public void UpdateDisplay()
    {
      if (GridAdapter != null)
      {
        GridAdapter.UpdateDisplay();
      }
    }
  }
}
