// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.QueryBuilder;

namespace Quest.Toad.QueryBuilder.ReverseEngineerSql
{
    /// <summary>The tables and columns a statement names.</summary>
    public class TablesAndColumns
    {
        public List<TableName> Tables { get; } = new List<TableName>();
        public List<ColumnName> Columns { get; } = new List<ColumnName>();
    }
}
