using Quest.Toad.Cache;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Trl;


namespace Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls
{
    /// <summary>
    /// Runs SQL text supplied by the caller. The placeholder text is registered only so that
    /// versions exist, and each instance overwrites its own copy of it.
    /// </summary>
    public sealed class TableDataSelectTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TableDataSelectTrl), "TableDataSelectTrl", "Table data");
        public TableDataSelectTrl(string uri, IConnection conn, string sqlText)
            : base(uri, conn)
        {
            // This writes into an Sql owned by this instance, so each instance runs its own text.
            Sql instanceStatement = new Sql(typeof(TableDataSelectTrl), "TableDataSelectTrl", "Table data");
            instanceStatement.Add(queryText, "Oracle", "8.1", "DBA");
            instanceStatement.Add(queryText, "Oracle", "8.1", "NONDBA");
            foreach (Sql.SqlVersion version in instanceStatement.Versions)
            {
                version.Sql = sqlText;
            }

            base.Sql = instanceStatement;
            this.Parameters = null;
        }

        public static void Init()
        {
            sqlStatement.Add(queryText, "Oracle", "8.1", "DBA");
            sqlStatement.Add(queryText, "Oracle", "8.1", "NONDBA");
        }
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        private static string queryText = "SELECT * FROM anyTable";
    }
}
