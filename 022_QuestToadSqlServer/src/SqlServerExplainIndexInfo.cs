using System.Linq;
using System.Text;
using Quest.Toad.ExplainPlan;

namespace Quest.Toad.SqlServer
{
    /// <summary>An index a SQL Server plan says is missing, and the CREATE INDEX statement for it.</summary>
    public sealed class SqlServerExplainIndexInfo : ExplainIndexInfo
    {
        private static string Quote(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>CREATE NONCLUSTERED INDEX on the table with the key columns and the included ones.</summary>
        public string GetCreateScript(string indexName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE NONCLUSTERED INDEX ").Append(Quote(indexName)).Append(" ON ");
            if (!string.IsNullOrEmpty(DatabaseName))
                sb.Append(Quote(DatabaseName)).Append('.');
            sb.Append(Quote(SchemaName)).Append('.').Append(Quote(ParentName));
            sb.Append(" (").Append(string.Join(", ", (ColumnNames ?? Enumerable.Empty<string>()).Select(Quote).ToArray())).Append(')');
            string[] included = (IncludedColumnNames ?? Enumerable.Empty<string>()).Select(Quote).ToArray();
            if (included.Length > 0)
                sb.Append(" INCLUDE (").Append(string.Join(", ", included)).Append(')');
            return sb.ToString();
        }
    }
}
