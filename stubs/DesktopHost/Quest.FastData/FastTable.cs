// Stand-in for the desktop host's FastData table (an in-memory result set): only the members the parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    public partial class FastTable : IEnumerable<FastRow>, IDisposable
    {
        private readonly FastColumnCollection columns = new FastColumnCollection();
        private readonly FastRowCollection rows = new FastRowCollection();

        public FastTable() { }

        public FastTable(string tableName) { TableName = tableName; }

        public string TableName { get; set; }
        public FastColumnCollection Columns { get { columns.Table = this; return columns; } }
        public FastRowCollection Rows { get { rows.Table = this; return rows; } }
        public int Count { get { return rows.Count; } }

        /// <summary>Copy of the schema (columns), without rows.</summary>
        public FastTable Clone()
        {
            var t = new FastTable(TableName);
            foreach (var c in columns) t.columns.Add(c.Clone());
            return t;
        }

        /// <summary>Copy of the schema with its own column objects (the ETL steps take it as an output schema).</summary>
        public FastTable Clone(bool cloneColumns)
        {
            return Clone();
        }

        public FastRow AddRowAccepted(params object[] values)
        {
            var r = new FastRow(this, values);
            rows.Add(r);
            return r;
        }

        public static FastTable FromDataTable(DataTable dt)
        {
            var t = new FastTable(dt.TableName);
            foreach (DataColumn c in dt.Columns) t.columns.Add(c.ColumnName, c.DataType);
            foreach (DataRow r in dt.Rows) t.AddRowAccepted(r.ItemArray);
            return t;
        }

        public DataTable ToDataTable()
        {
            var dt = new DataTable(TableName);
            foreach (var c in columns) dt.Columns.Add(c.ColumnName, c.DataType == typeof(object) ? typeof(object) : c.DataType);
            foreach (var r in rows) dt.Rows.Add(r.ItemArray);
            return dt;
        }

        public IEnumerator<FastRow> GetEnumerator() { return rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void Dispose() { rows.Clear(); }
    }
}
