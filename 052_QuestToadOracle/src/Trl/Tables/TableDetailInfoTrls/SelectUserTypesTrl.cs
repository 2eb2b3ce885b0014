/*
 * Lists the object type names owned by one schema in name order, using DBA_TYPES or ALL_TYPES for
 * the DBA and non-DBA versions registered for Oracle 8.1 on a shared static Sql.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Trl;


namespace Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls
{
    public sealed class SelectUserTypesTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(SelectUserTypesTrl), "SelectUserTypesTrl", "SelectUserTypesTrl");
        /// <summary>
        /// The owner comes only from schemaName and binds to :f1; the URI is not parsed here, so a
        /// schema named in it does not affect the filter.
        /// </summary>
        public SelectUserTypesTrl(string uri, IConnection conn, string schemaName)
            : base(uri, conn)
        {
            base.Sql = sqlStatement;
            this.Parameters = new object[] { schemaName };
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


        private static string queryTextDba = @"SELECT TYPE_NAME FROM DBA_TYPES WHERE TYPECODE = 'OBJECT' AND OWNER = :f1 ORDER BY TYPE_NAME";
        private static string queryTextUser = @"SELECT TYPE_NAME FROM ALL_TYPES WHERE TYPECODE = 'OBJECT' AND OWNER = :f1 ORDER BY TYPE_NAME";
    }
}
