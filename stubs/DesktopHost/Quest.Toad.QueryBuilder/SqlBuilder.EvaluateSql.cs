// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.QueryBuilder
{
    public static partial class SqlBuilder
    {
        /// <summary>The SQL text with the host's functions in it worked out for the connection (values still to bind are left as they are).</summary>
        public static string EvaluateSql(Connection connection, string sql)
        {
            object[] parameters;
            return SqlFunction.EvaluateSql(connection, sql, null, out parameters);
        }
    }
}
