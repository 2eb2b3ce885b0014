/*
 * Lists each owner that has at least one object type, once per owner because of DISTINCT and
 * sorted by name, reading DBA_TYPES or ALL_TYPES for the DBA and non-DBA versions registered for
 * Oracle 8.1.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Trl;


namespace Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls
{
    public sealed class SelectOwnerTypesTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(SelectOwnerTypesTrl), "SelectOwnerTypesTrl", "SelectOwnerTypesTrl");
        /// <summary>
        /// No bind values are set because the queries have no placeholders, so the schema in the
        /// URI does not narrow the result.
        /// </summary>
        public SelectOwnerTypesTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            base.Sql = sqlStatement;
            this.Parameters = null;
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


        private static string queryTextDba = @"SELECT DISTINCT OWNER FROM DBA_TYPES WHERE TYPECODE = 'OBJECT' ORDER BY OWNER";
        private static string queryTextUser = @"SELECT DISTINCT OWNER FROM ALL_TYPES WHERE TYPECODE = 'OBJECT' ORDER BY OWNER";
    }
}
