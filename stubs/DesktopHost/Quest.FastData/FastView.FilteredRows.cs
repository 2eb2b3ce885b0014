// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.FastData
{
    public partial class FastView : IEnumerable<FastRow>
    {
        /// <summary>The rows whose columns (by index) hold the values.</summary>
        public FastView(FastTable table, int[] columns, object[] values)
        {
            Table = table;
            foreach (FastRow row in table.Rows)
            {
                bool match = true;
                for (int i = 0; i < columns.Length && match; i++)
                    match = columns[i] >= 0 && Equals(System.Convert.ToString(row[columns[i]]), System.Convert.ToString(values[i]));
                if (match) rows.Add(row);
            }
        }

        /// <summary>The rows whose column holds the value.</summary>
        public FastView(FastTable table, FastColumn column, object value)
            : this(table, new[] { table.Columns.IndexOf(column) }, new[] { value }) { }

        public IEnumerator<FastRow> GetEnumerator() { return rows.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>The view's rows as a new table with the named columns.</summary>
        public FastTable ToTable(params string[] columnNames)
        {
            var result = new FastTable(Table.TableName);
            foreach (string name in columnNames) result.Columns.Add(name, Table.Columns[name] == null ? typeof(object) : Table.Columns[name].DataType);
            foreach (FastRow row in rows)
            {
                var values = new object[columnNames.Length];
                for (int i = 0; i < columnNames.Length; i++) values[i] = row[columnNames[i]];
                result.AddRowAccepted(values);
            }
            return result;
        }
    }
}
