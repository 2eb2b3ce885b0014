/*
 * Fetches the filter column names recorded for one materialized view log, taking the owner and log
 * name from the location string. Init registers the SQL variants, tagged by version and role, on
 * one shared Sql. Each instance points at that Sql and carries its own parameters.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.MaterializedViewLogs
{
    internal sealed class MaterializedViewLogColumnsTrl : SqlTrl
    {
        private static Sql MaterializedViewLogColumns = new Sql(typeof(MaterializedViewLogColumnsTrl), "MaterializedViewLogColumns", "Get information for a Materialized View Log Columns");
        private static string GetMViewLogColumnsDBA9i = "SELECT COLUMN_NAME FROM SYS.DBA_MVIEW_LOG_FILTER_COLS WHERE OWNER = :f1 AND NAME = :f2";
        private static string GetMViewLogColumnsDBA8i = "SELECT COLUMN_NAME FROM SYS.DBA_SNAPSHOT_LOG_FILTER_COLS WHERE OWNER = :f1 AND NAME = :f2";
        private static string GetMViewLogColumnsUser = "SELECT 'NONE' FROM DUAL -- SELECT COLUMN_NAME FROM SYS.DBA_MVIEW_LOG_FILTER_COLS WHERE OWNER = :f1 AND NAME = :f2";
        public MaterializedViewLogColumnsTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = MaterializedViewLogColumns;
            var trlParser = new TrlParser(uri);
            // Order matters here: the schema binds to :f1 (OWNER) and the object name to :f2
            // (NAME) in each registered variant.
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
            Name = Global.GetString("Filter Columns");
        }

        public static void Init()
        {
            MaterializedViewLogColumns.Add(GetMViewLogColumnsUser, "Oracle", "8.1", "NONDBA");
            // The 9.0 DBA variant reads the MVIEW-named dictionary view. The 8.1 DBA variant below
            // reads the SNAPSHOT-named view, with the same column and binds.
            MaterializedViewLogColumns.Add(GetMViewLogColumnsDBA9i, "Oracle", "9.0", "DBA");
            MaterializedViewLogColumns.Add(GetMViewLogColumnsDBA8i, "Oracle", "8.1", "DBA");
        }
    }
}
