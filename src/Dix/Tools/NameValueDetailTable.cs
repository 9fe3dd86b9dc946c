/*
 * A DataTable with Name, Value and Detail columns. The three Member properties expose those column
 * names, and AddRow must pass its values in the same column order.
 */
using System.Data;

namespace TordeRio.Dix.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class NameValueDetailTable : DataTable {
        public NameValueDetailTable() {
            this.Columns.Add(this.DisplayMember, typeof(string));
            this.Columns.Add(this.ValueMember, typeof(object));
            this.Columns.Add(this.DetailMember, typeof(object));
        }

        public void AddRow(string name, object val, object detail) {
            this.Rows.Add(new object[] { name, val, detail });
        }

        public string DisplayMember => "Name";

        public string ValueMember => "Value";

        public string DetailMember => "Detail";
    }
}
