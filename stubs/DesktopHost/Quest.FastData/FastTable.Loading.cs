// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.FastData
{
    /// <summary>FastTable members the ODBC/PostgreSQL parts and the host's SQL runner use.</summary>
    public partial class FastTable
    {
        public FastTable(DataTable table) : this(table.TableName)
        {
            foreach (DataColumn c in table.Columns) Columns.Add(c.ColumnName, c.DataType);
            foreach (DataRow r in table.Rows) AddRowAccepted(r.ItemArray);
        }

        /// <summary>Reads every row of a data reader; the columns come from its field names and types.</summary>
        public void Load(IDataReader reader)
        {
            if (Columns.Count == 0)
                for (int i = 0; i < reader.FieldCount; i++)
                    Columns.Add(reader.GetName(i), reader.GetFieldType(i) ?? typeof(object));
            // a statement without a result set (a CALL of a procedure) has no rows to fetch
            while (reader.FieldCount > 0 && reader.Read())
            {
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                AddRowAccepted(values);
            }
        }

        public FastRow NewRow() { return new FastRow(this, new object[Columns.Count]); }
        public FastRow AddRow(params object[] values) { return AddRowAccepted(values); }
        public void AcceptChanges() { }
        public void Clear() { Rows.Clear(); }
    }
}
