// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.FastData
{
    public partial class FastTable
    {
        /// <summary>The first row whose column holds the value (compared as text), or null.</summary>
        public FastRow FindFirstRow(string columnName, object value)
        {
            string wanted = Convert.ToString(value);
            foreach (FastRow row in Rows)
            {
                if (string.Equals(Convert.ToString(row[columnName]), wanted, StringComparison.Ordinal))
                    return row;
            }
            return null;
        }

        /// <summary>The index of the first row whose column holds the value (compared as text), or -1.</summary>
        public int Find(string columnName, object value)
        {
            FastRow row = FindFirstRow(columnName, value);
            return row == null ? -1 : Rows.IndexOf(row);
        }

        public int Find(FastColumn column, object value)
        {
            return column == null ? -1 : Find(column.ColumnName, value);
        }

        private FastColumn sortColumn;

        /// <summary>The column the rows are kept sorted by (text order, nulls first).</summary>
        public FastColumn SortColumn
        {
            get { return sortColumn; }
            set
            {
                sortColumn = value;
                if (value != null)
                {
                    string name = value.ColumnName;
                    Rows.Sort((a, b) => string.Compare(Convert.ToString(a[name]), Convert.ToString(b[name]), StringComparison.CurrentCulture));
                }
            }
        }
    }
}
