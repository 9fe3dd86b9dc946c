/*
 * Declares adapters between a data collection and a grid. The collection adapter reads, writes and
 * edit-checks cells by integer row and column, and holds a read-write link to an IDataGridAdapter.
 * The item and typed edit-event interfaces work per item and per DataGridColumnInfo instead, and
 * their ValueChanged returns a bool.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools.DataGrid
{
  [ComVisible(false)]
  public interface IDataCollectionAdapter
  {
    object GetCellValue(int row, int col);
    void SetCellValue(int row, int col, object value);
    int Count { get; }
    IDataGridAdapter GridAdapter { get; set; }
    DataGridColumnInfos ColumnInfos { get; set; }
    bool CanEditValue(int row, int col);
    bool IsValueEditable(int row, int col);
    void ValueChanged(int row, int col);
    void UpdateDisplay();
  }
  
  [ComVisible(false)]
  public interface IDataCollectionItemAdapter
  {
    object GetValue(DataGridColumnInfo ci);
   
    void SetValue(DataGridColumnInfo ci, object value);
  }

  [ComVisible(false)]
  public interface IDataCollectionEditEvents<T>
  {
    bool CanEditValue(T item, DataGridColumnInfo col);
    bool IsValueEditable(T item, DataGridColumnInfo col);
    bool ValueChanged(T item, DataGridColumnInfo col);	  
  }

  [ComVisible(false)]
  public interface IDataGridAdapter
  {
    void UpdateDisplay(); 	  
  }
}
