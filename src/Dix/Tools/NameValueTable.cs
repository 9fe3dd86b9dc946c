/*
 * A two-column DataTable of string names and object values. It has accessors that read a row by
 * index and a method that traces every row as "name: value" under the category NameValueTable.
 */
using System.Data;
using System.Diagnostics;

namespace TordeRio.Dix.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class NameValueTable : DataTable {
        public NameValueTable() {
            this.Columns.Add(this.DisplayMember, typeof(string));
            this.Columns.Add(this.ValueMember, typeof(object));
        }

        public void AddRow(string name, object val) {
            this.Rows.Add(new object[] { name, val });
        }

        /// <summary>
        /// Column 1 is the Value column added second in the constructor. GetName reads column 0 the
        /// same way.
        /// </summary>
        public object GetValue(int row) {
            DataRow ar = Rows[row];
            return ar.ItemArray[1];
        }

        public string GetValueAsString(int row) {
            // Throws InvalidCastException if the value is not a string.
            return (string)GetValue(row);
        }

        public string GetName(int row) {
            DataRow ar = Rows[row];
            return (string)ar.ItemArray[0];
        }

        public string DisplayMember => "Name";

        public string ValueMember => "Value";

        public void TraceTable() {
            for (int ix = 0; ix < Rows.Count; ix++) {
                Trace.WriteLine(GetName(ix) + ": " + GetValue(ix), "NameValueTable");
            }
        }
    }
}
