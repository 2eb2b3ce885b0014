/*
 * Fetches the full dictionary row for one table and reports through IsPartitioned whether its
 * PARTITIONED column starts with Y.
 */
using System;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl
{
    public sealed class TableIsPartitionedTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TableIsPartitionedTrl), "TableIsPartitionedTrl", "Table is partitioned");

        /// <summary>
        /// Rows whose IOT_TYPE is IOT_MAPPING are dropped. Besides the table itself, an overflow
        /// table named SYS_IOT_OVER% whose IOT_NAME is :f2 also matches, so more than one row can
        /// come back.
        /// </summary>
        private static string queryTextDba =
            @"SELECT *  FROM SYS.DBA_ALL_TABLES t WHERE owner = :f1 and ((iot_type is null) or (iot_type <> 'IOT_MAPPING')) and (( table_name = :f2 ) or (table_name like 'SYS_IOT_OVER%' and iot_name = :f2 ))";

        /// <summary>
        /// The user view has no owner column, so the current user is added as owner.
        /// </summary>
        private static string queryTextUser =
            @"SELECT t.*, user owner FROM sys.user_all_tables t WHERE :f1 is not null AND ((iot_type is null) or (iot_type <> 'IOT_MAPPING')) and (( table_name = :f2 ) or (table_name like 'SYS_IOT_OVER%' and iot_name = :f2))";

        public TableIsPartitionedTrl(string uri, IConnection conn)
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

        /// <summary>
        /// Only the first row is read, and because the query has no ORDER BY, which row comes first
        /// is not fixed. Any exception while reading the column leaves the empty string, which
        /// gives false. The value is trimmed and upper-cased, so "YES" and " yes" give true and
        /// "NO" gives false.
        /// </summary>
        public bool IsPartitioned
        {
            get 
            {
                bool isPartitioned = false;
                if (FastTable != null && FastTable.Rows != null && FastTable.Rows.Count > 0)
                {
                    string partitioned = "";
                    try
                    {
                        partitioned = FastTable.Rows[0]["PARTITIONED"].ToString();
                    }
                    catch
                    {}
                    if (partitioned.Length > 0 && partitioned.Trim().ToUpper()[0] == 'Y')
                        isPartitioned = true;
                }
                return isPartitioned;
            }
        }
    }
}
