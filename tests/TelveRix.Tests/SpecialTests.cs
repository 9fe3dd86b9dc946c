using System.Collections.Generic;
using System.Windows.Forms;
using TordeRio.Dix.Tools.DataGrid;
using Xunit;

namespace TelveRix.Tests
{
    public class SpecialTests
    {
        private class Row : IDataCollectionItemAdapter
        {
            public bool Selected;
            public string Name;

            public object GetValue(DataGridColumnInfo ci)
            {
                return ci.Key == "Selected" ? (object)Selected : Name;
            }

            public void SetValue(DataGridColumnInfo ci, object value)
            {
                Selected = (bool)value;
            }
        }

        /// <summary>
        /// Checking the first row checks the others too, as the deinstaller does for the core application.
        /// </summary>
        private class Rows : List<Row>, IDataCollectionEditEvents<Row>
        {
            public bool CanEditValue(Row item, DataGridColumnInfo col) { return true; }
            public bool IsValueEditable(Row item, DataGridColumnInfo col) { return true; }
            public bool ValueChanged(Row item, DataGridColumnInfo col)
            {
                if (item == this[0] && item.Selected)
                {
                    ForEach(r => r.Selected = true);
                    return true;
                }
                return false;
            }
        }

        [Fact]
        public void GridCheckBoxIsWrittenBackAndOtherRowsFollow()
        {
            Rows rows = new Rows { new Row { Name = "Core" }, new Row { Name = "App" } };
            DataListAdapter<Row> adapter = new DataListAdapter<Row>(rows);
            adapter.ColumnInfos = new DataGridColumnInfos
            {
                new DataGridColumnInfo { Type = typeof(bool), Key = "Selected", ReadOnly = false },
                new DataGridColumnInfo { Key = "Name", Caption = "Application" },
            };
            using (DataGridView grid = new DataGridView())
            {
                new DataGridViewAdapter(grid).ConfigureGrid(adapter);
                Assert.Equal(2, grid.Rows.Count);
                Assert.IsType<DataGridViewCheckBoxColumn>(grid.Columns[0]);
                Assert.True(grid.Columns[1].ReadOnly);
                Assert.Equal("App", grid.Rows[1].Cells[1].Value);

                grid.Rows[0].Cells[0].Value = true;

                Assert.True(rows[0].Selected);
                Assert.True(rows[1].Selected);
                Assert.Equal(true, grid.Rows[1].Cells[0].Value);
            }
        }
    }
}
