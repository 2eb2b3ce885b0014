/*
 * Reads archive rules from the hub's configuration view, counts the rows of a named table, and
 * runs delete statements the caller supplies. All three go through the DBHelper that BaseDAL
 * provides.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Archive;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL
{
    public class ArchiveDAL : BaseDAL, IArchiveDAL
    {
        List<ArchiveEntity> IArchiveDAL.GetArchiveConfig()
        {
            var sql = "SELECT database_name as DatabaseName, table_name as TableName, " +
                "time_column_name as TimeColumnName, archive_by as ArchiveBy, " +
                "trigger_value as TriggerValue, archive_action as ArchiveAction " +
                "FROM hub_get_archive_config";

            // Each column alias matches an ArchiveEntity property, so rows map by name; null means
            // the query has no parameters.
            return DBHelper.Query<ArchiveEntity>(sql, null);
        }

        int IArchiveDAL.GetTableTotalCount(string databaseName, string tableName)
        {
            // Both names are backtick-quoted, so a name such as a`b becomes `a``b` and the count
            // runs against database.table.
            var sql = string.Format("SELECT count(*) from {0}.{1}", QuoteIdentifier(databaseName), QuoteIdentifier(tableName));
            return DBHelper.ExecuteScalar<int>(sql);
        }

        void IArchiveDAL.DoDelete(string sql)
        {
            // useSpecialUser is passed as true on this call whatever this instance's
            // UseSpecialUser flag says.
            DBHelper.Execute(sql, null, useSpecialUser: true);
        }

        private static string QuoteIdentifier(string name)
        {
            // A null name becomes an empty quoted name, and each backtick inside is doubled to
            // follow MySQL identifier quoting.
            return "`" + (name ?? string.Empty).Replace("`", "``") + "`";
        }
    }
}
