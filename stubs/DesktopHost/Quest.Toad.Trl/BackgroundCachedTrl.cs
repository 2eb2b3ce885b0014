// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>A cached node whose data is worked out by BackgroundData (run in line here).</summary>
    public abstract partial class BackgroundCachedTrl : CachedTrl
    {
        protected BackgroundCachedTrl(string location) : base(location) { }
        protected BackgroundCachedTrl(string location, IConnection conn) : base(location, conn) { }
        protected BackgroundCachedTrl(ITrlParser parser, IConnection conn) : base(parser, conn) { }

        protected virtual object BackgroundData { get { return null; } }

        /// <summary>The value of a named column of a row, as text ("" when the row has no such column or no value).</summary>
        protected static string FindColumnString(Quest.FastData.FastRow row, string column)
        {
            object value = FindColumnData(row, column);
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>The value of a named column of a row (null when the row has no such column).</summary>
        protected static object FindColumnData(Quest.FastData.FastRow row, string column)
        {
            if (row == null || string.IsNullOrEmpty(column)) return null;
            var columns = row.Table.Columns;
            for (int i = 0; i < columns.Count; i++)
                if (string.Equals(columns[i].ColumnName, column, StringComparison.OrdinalIgnoreCase))
                    return row[i];
            return null;
        }

        protected override object GenerateData { get { return BackgroundData; } }
    }
}
