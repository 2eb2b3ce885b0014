using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl
{
    /// <summary>
    /// Lists the location entries of one external table.
    /// </summary>
    public sealed class TableExternalLocationsTrl : SqlTrl
    {
        /// <summary>
        /// Registered under TableIsExternalTrl's type, as the attribute lookup is.
        /// </summary>
        private static readonly Sql sqlStatement = new Sql(typeof(TableIsExternalTrl), "TableExternalLocationsTrl", "External table locations");

        private static string queryTextDba =
            @"SELECT location, directory_name, table_name FROM SYS.DBA_EXTERNAL_LOCATIONS WHERE owner = :f1 and TABLE_NAME = :f2";

        /// <summary>
        /// The user view only covers the current schema; the schema binding only appears in the :f1
        /// IS NOT NULL term, which keeps the :f1/:f2 order shared with the DBA variant.
        /// </summary>
        private static string queryTextUser =
            @"SELECT location, directory_name, table_name FROM sys.user_external_locations WHERE :f1 IS NOT NULL AND TABLE_NAME = :f2";

        public TableExternalLocationsTrl(string uri, IConnection conn)
          : base(uri, conn)
        {
            Sql = sqlStatement;
            TrlParser parser = new TrlParser(uri);
            Parameters = new object[] { parser.Schema, parser.DatabaseObject };
        }

        public static void Init()
        {
            sqlStatement.Add(queryTextDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(queryTextUser, "Oracle", "8.1", "NONDBA");
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
