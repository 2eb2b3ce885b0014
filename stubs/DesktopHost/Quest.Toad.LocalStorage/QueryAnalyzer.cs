// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Text.RegularExpressions;
using Quest.Toad.Db;
using Quest.Toad.Parser;
using Quest.Toad.QueryBuilder;
using Quest.Toad.QueryBuilder.ReverseEngineerSql;

namespace Quest.Toad.LocalStorage
{
    /// <summary>Reads the tables (FROM/JOIN, with aliases) and the select-list columns (with aliases) of a SELECT statement.</summary>
    public class QueryAnalyzer
    {
        private static readonly Regex tables = new Regex(@"\b(?:FROM|JOIN)\s+([\w`\.""\[\]]+)(?:\s+(?:AS\s+)?(?!ON\b|WHERE\b|JOIN\b|INNER\b|LEFT\b|RIGHT\b|FULL\b|CROSS\b|GROUP\b|ORDER\b|LIMIT\b|UNION\b|HAVING\b)(\w+))?", RegexOptions.IgnoreCase);
        private static readonly Regex selectList = new Regex(@"^\s*SELECT\s+(?:DISTINCT\s+)?(.*?)\s+FROM\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex column = new Regex(@"^(.*?)(?:\s+(?:AS\s+)?([\w`""]+))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public QueryAnalyzer(Connection connection) { Connection = connection; }

        public Connection Connection { get; private set; }

        public TablesAndColumns GetTablesAndColumns(IParserChunk chunk, string defaultSchema) { return GetTablesAndColumns(chunk, defaultSchema, false); }

        public TablesAndColumns GetTablesAndColumns(IParserChunk chunk, string defaultSchema, bool includeDuplicates)
        {
            var result = new TablesAndColumns();
            string sql = chunk == null ? string.Empty : chunk.Text ?? string.Empty;
            foreach (Match m in tables.Matches(sql))
                result.Tables.Add(new TableName { Alias = m.Groups[2].Success ? m.Groups[2].Value : null });
            Match list = selectList.Match(sql);
            if (list.Success)
            {
                int depth = 0, start = 0;
                string text = list.Groups[1].Value;
                for (int i = 0; i <= text.Length; i++)
                {
                    if (i < text.Length && text[i] == '(') depth++;
                    else if (i < text.Length && text[i] == ')') depth--;
                    else if (i == text.Length || (text[i] == ',' && depth == 0))
                    {
                        string item = text.Substring(start, i - start).Trim();
                        start = i + 1;
                        if (item.Length == 0) continue;
                        if (item == "*" || item.EndsWith(".*"))
                        {
                            AddTableColumns(result, sql, item, includeDuplicates);
                            continue;
                        }
                        Match c = column.Match(item);
                        string expression = c.Groups[1].Value.Trim();
                        string alias = c.Groups[2].Success && expression.Length > 0 ? c.Groups[2].Value.Trim('`', '"') : null;
                        if (alias == null) expression = item;
                        string name = alias ?? expression.Substring(expression.LastIndexOf('.') + 1).Trim('`', '"');
                        if (includeDuplicates || !result.Columns.Exists(x => x.Name == name))
                            result.Columns.Add(new ColumnName { Name = name, Alias = alias });
                    }
                }
            }
            return result;
        }

        /// <summary>The columns a star stands for (all, or "t.*" those of the table named or aliased t), read from the connection.</summary>
        private void AddTableColumns(TablesAndColumns result, string sql, string star, bool includeDuplicates)
        {
            string prefix = star.Length > 1 ? star.Substring(0, star.Length - 2).Trim('`', '"') : null;
            foreach (Match m in tables.Matches(sql))
            {
                string table = m.Groups[1].Value;
                if (prefix != null && prefix != m.Groups[2].Value && prefix != table.Substring(table.LastIndexOf('.') + 1).Trim('`', '"')) continue;
                foreach (Quest.FastData.FastColumn c in Connection.QueryTable("SELECT * FROM " + table + " WHERE 1 = 0").Columns)
                    if (includeDuplicates || !result.Columns.Exists(x => x.Name == c.ColumnName))
                        result.Columns.Add(new ColumnName { Name = c.ColumnName });
            }
        }
    }
}
