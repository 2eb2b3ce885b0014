// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using System.Text.RegularExpressions;

namespace Quest.Toad.Db
{
    public partial class SqlFunction
    {
        public static IDataParameter[] EvaluateParameters(IConnection connection, string sql) { return EvaluateParameters(connection, sql, false); }

        /// <summary>The pattern of the SQL functions ({{name(...)}}) a connection type expands.</summary>
        public static Regex GetRegex(string connectionType) { return new Regex(@"\{\{\s*\w+\s*\(", RegexOptions.IgnoreCase); }
    }
}
