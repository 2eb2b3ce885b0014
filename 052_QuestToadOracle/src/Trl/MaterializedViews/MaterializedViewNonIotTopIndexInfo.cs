/*
 * Lists the physical details of a materialized view's indexes. It leaves out LOB indexes, IOT top
 * indexes, and any index named I_SNAP$_ plus the table name of a ROWID-refreshed snapshot in the
 * same owner. Init fills one query template with dictionary view names for each role, and the
 * constructor binds owner and name.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.MaterializedViews
{
    public sealed class MaterializedViewNonIotTopIndexInfo : SqlTrl
    {
        private static readonly Sql NonIotTopIndexPhysDetails = new Sql(typeof(MaterializedViewIndexPhysicalInfoTrl), "NonIotTopIndexPhysDetails", "List Index Details for a non IOT_TOP Index.");
        /// <summary>
        /// :f1 appears twice, in the outer OWNER test and in the subquery, and :f2 is the table
        /// name. {0} and {1} are dictionary view names that string.Format fills in Init.
        /// </summary>
        private static string indexDetailsSql =
            "SELECT * FROM {0} i\n WHERE OWNER = :f1\n AND INDEX_TYPE <> 'LOB'\n AND INDEX_TYPE <> 'IOT - TOP'\n AND INDEX_NAME NOT IN\n (SELECT 'I_SNAP$_' || TABLE_NAME FROM {1}\n  WHERE OWNER = :f1 and REFRESH_METHOD = 'ROWID')\n  AND TABLE_NAME = :f2";

        public MaterializedViewNonIotTopIndexInfo(string uri, Connection conn)
            : base(uri, conn)
        {
            Sql = NonIotTopIndexPhysDetails;
            var trlParser = new TrlParser(uri);
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
        }

        public static void Init()
        {
            NonIotTopIndexPhysDetails.Add
                (
                string.Format(indexDetailsSql, "SYS.DBA_INDEXES", "SYS.DBA_SNAPSHOTS"),
                    "Oracle", "8.1", "DBA"
                );


            NonIotTopIndexPhysDetails.Add
                (
                string.Format(indexDetailsSql, "SYS.ALL_INDEXES", "SYS.USER_SNAPSHOTS"),
                     "Oracle", "8.1", "NONDBA"
                );
        }

        protected override object EncapsulateData(object data)
        {
            return new Toad.Cache.DBObjectLiveCache(this, data);
        }

    }
}
