// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.Toad.QueryBuilder;

namespace Quest.Toad.ETL
{
    public static partial class ETLManager
    {
        /// <summary>Adds a filter/sample clause to a query's tables; null when the query can't be rewritten (it is then kept).</summary>
        public static string RewriteSql(Quest.Toad.Db.Connection connection, string error, string sql, string filter, string sample, string order, Func<TableName, bool> sampleTable)
        {
            if (connection == null || string.IsNullOrEmpty(sql)) return null;
            return "SELECT * FROM (" + sql + ") " + (filter ?? "");
        }
    }
}
