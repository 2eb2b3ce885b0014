/*
 * Lists the names of every object type (TYPECODE 'OBJECT') in name order, reading DBA_TYPES for
 * DBA connections and ALL_TYPES otherwise, with both texts registered for Oracle 8.1 on one shared
 * static Sql.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Trl;


namespace Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls
{
    public sealed class SelectAllTypesTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(SelectAllTypesTrl), "SelectAllTypesTrl", "SelectAllTypesTrl");
        /// <summary>
        /// Parameters is null because neither query text has a bind placeholder, so the URI is only
        /// handed to the base class.
        /// </summary>
        public SelectAllTypesTrl(string uri, IConnection conn)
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


        private static string queryTextDba = @"SELECT TYPE_NAME FROM DBA_TYPES WHERE TYPECODE = 'OBJECT' ORDER BY TYPE_NAME";
        private static string queryTextUser = @"SELECT TYPE_NAME FROM ALL_TYPES WHERE TYPECODE = 'OBJECT' ORDER BY TYPE_NAME";
    }
}
