using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools.DataGrid
{
  /// <summary>
  /// One grid column: Key is handed to the item's GetValue/SetValue; a bool Type gives a check box.
  /// Columns are read-only unless ReadOnly is cleared.
  /// </summary>
  [ComVisible(false)]
  public class DataGridColumnInfo
  {
    public Type Type;
    public string Key = "";
    public string Caption = "";
    public int Width = 100;
    public bool ReadOnly = true;
  }

  [ComVisible(false)]
  public class DataGridColumnInfos : List<DataGridColumnInfo>
  {
  }
}
