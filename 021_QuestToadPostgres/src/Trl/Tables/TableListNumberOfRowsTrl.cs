/*
 * Runs the number-of-rows statement for a single schema; TableListTrl reads the name1 and rows1
 * columns of its result to fill in table row counts.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Postgres.SQLs;
using Quest.Toad.Postgres.Trl.BaseTrls;

namespace Quest.Toad.Postgres.Trl.Tables
{
    internal class TableListNumberOfRowsTrl : PgBaseSqlTrl
    {
        private static Sql TableInfoNumberOfRows = new Sql(typeof(TableListNumberOfRowsTrl), "TableListInfo", 
            "Get list of tables with number of rows");

        public TableListNumberOfRowsTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = TableInfoNumberOfRows;
            // The schema from the location is the only parameter.
            Parameters = new[] { Parser.Schema };
        }

        public static void InitSql()
        {
            TableInfoNumberOfRows.Add(SelectStatements.NumberOfRowsInfo, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
        }

        protected override void OnQueryDone(object sender)
        {
            FastTable table = this.FastTable;
            var count = table.Rows.Count;
        }
    }
}
