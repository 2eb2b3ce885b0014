// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.ImportExport
{
    /// <summary>Helpers for importing a result table into a database table.</summary>
    public static partial class ImportData
    {
        /// <summary>
        /// Appends the quoted names of the source columns that go into the target (all but those
        /// excluded from the adapter), comma separated, and hands back which columns they are.
        /// </summary>
        public static ColumnInfo[] BuildColumnList(Connection connection, FastTable table, StringBuilder columnList, TrlScheme scheme)
        {
            var result = new List<ColumnInfo>();
            for (int i = 0; i < table.Columns.Count; i++)
            {
                FastColumn column = table.Columns[i];
                if (column.ExcludeAdapter == ExcludeAdapterStates.Always || column.ExcludeAdapter == ExcludeAdapterStates.SetExcludeAdapter)
                    continue;
                if (columnList.Length > 0) columnList.Append(", ");
                columnList.Append(scheme == null ? column.ColumnName : scheme.Quote(connection, column.ColumnName, true));
                result.Add(new ColumnInfo(i, column.ColumnName));
            }
            return result.ToArray();
        }
    }
}
