// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>SQL texts every provider fills for its own database type.</summary>
    public static partial class CommonSql
    {
        public static readonly Sql ChangeCurrentDatabase = new Sql(typeof(CommonSql), "ChangeCurrentDatabase", "Change the current database");
        public static readonly Sql ColumnHistogramBottom = new Sql(typeof(CommonSql), "ColumnHistogramBottom", "Least frequent values of a column");
        public static readonly Sql ColumnHistogramTop = new Sql(typeof(CommonSql), "ColumnHistogramTop", "Most frequent values of a column");
        public static readonly Sql DescribeIndexColumns = new Sql(typeof(CommonSql), "DescribeIndexColumns", "Columns of an index");
        public static readonly Sql DescribeTableColumns = new Sql(typeof(CommonSql), "DescribeTableColumns", "Columns of a table");
        public static readonly Sql DescribeTableConstraints = new Sql(typeof(CommonSql), "DescribeTableConstraints", "Constraints of a table");
        public static readonly Sql DescribeTableIndexes = new Sql(typeof(CommonSql), "DescribeTableIndexes", "Indexes of a table");
        public static readonly Sql DescribeTableTriggers = new Sql(typeof(CommonSql), "DescribeTableTriggers", "Triggers of a table");
        public static readonly Sql ListDatabases = new Sql(typeof(CommonSql), "ListDatabases", "List of databases");
        public static readonly Sql ListFunctions = new Sql(typeof(CommonSql), "ListFunctions", "List of functions");
        public static readonly Sql ListIndexes = new Sql(typeof(CommonSql), "ListIndexes", "List of indexes");
        public static readonly Sql ListMaterializedListViews = new Sql(typeof(CommonSql), "ListMaterializedListViews", "List of materialized views");
        public static readonly Sql ListProcedures = new Sql(typeof(CommonSql), "ListProcedures", "List of procedures");
        public static readonly Sql ListSchemas = new Sql(typeof(CommonSql), "ListSchemas", "List of schemas");
        public static readonly Sql ListSequences = new Sql(typeof(CommonSql), "ListSequences", "List of sequences");
        public static readonly Sql ListSynonyms = new Sql(typeof(CommonSql), "ListSynonyms", "List of synonyms");
        public static readonly Sql ListTables = new Sql(typeof(CommonSql), "ListTables", "List of tables");
        public static readonly Sql ListTriggers = new Sql(typeof(CommonSql), "ListTriggers", "List of triggers");
        public static readonly Sql ListUsers = new Sql(typeof(CommonSql), "ListUsers", "List of users");
        public static readonly Sql ListViews = new Sql(typeof(CommonSql), "ListViews", "List of views");
        public static readonly Sql ObjectList = new Sql(typeof(CommonSql), "ObjectList", "List of objects");
        public static readonly Sql QueryRowCount = new Sql(typeof(CommonSql), "QueryRowCount", "Row count of a query");
        public static readonly Sql SelectDistinctDataFromTableColumn = new Sql(typeof(CommonSql), "SelectDistinctDataFromTableColumn", "Distinct values of a column");
        public static readonly Sql SelectTableData = new Sql(typeof(CommonSql), "SelectTableData", "Data of a table");
        public static readonly Sql SelectTableDataLimited = new Sql(typeof(CommonSql), "SelectTableDataLimited", "First rows of a table");
        public static readonly Sql SqlListViewColumns = new Sql(typeof(CommonSql), "SqlListViewColumns", "Columns of a view");
        public static readonly Sql TableRowCount = new Sql(typeof(CommonSql), "TableRowCount", "Row count of a table");
        public static readonly Sql TruncateTable = new Sql(typeof(CommonSql), "TruncateTable", "Truncate a table");
    }
}
