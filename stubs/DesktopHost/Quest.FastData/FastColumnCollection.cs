// Stand-in for the desktop host's FastData column list: only the members the parts call.
using System;
using System.Collections.Generic;

namespace Quest.FastData
{
    public partial class FastColumnCollection : List<FastColumn>
    {
        public FastColumn this[string columnName]
        {
            get { int i = IndexOf(columnName); return i < 0 ? null : this[i]; }
        }

        /// <summary>Index of the column with this name (case-insensitive, like DataTable), or -1.</summary>
        public int IndexOf(string columnName)
        {
            for (int i = 0; i < Count; i++)
                if (string.Equals(this[i].ColumnName, columnName, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        public bool Contains(string columnName) { return IndexOf(columnName) >= 0; }

        public FastColumn Add(string columnName, Type dataType)
        {
            var c = new FastColumn(columnName, dataType);
            Add(c);
            return c;
        }

        public FastColumn Add(string columnName) { return Add(columnName, typeof(object)); }
    }
}
