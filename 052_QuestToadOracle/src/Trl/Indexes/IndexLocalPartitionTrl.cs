/*
 * Answers whether a partitioned index is local or global. The constructor binds the schema, the
 * index name from the location, and a table name supplied by the caller. Init registers DBA_ and
 * ALL_ versions of one query. LocalPartition reads the first row of the result and returns false
 * when no rows come back.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    public sealed class IndexLocalPartitionTrl : SqlTrl
    {
        public IndexLocalPartitionTrl(string trl, string tableName, IConnection conn)
            : base(trl, conn)
        {
            Sql = ListIndexLocalPartition;

            var trlParser = new TrlParser(trl);
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject, tableName };
        }

        /// <summary>
        /// Holds one shared statement with two registered texts, one for DBA connections and one
        /// for other connections.
        /// </summary>
        private static readonly Sql ListIndexLocalPartition = new Sql(typeof(IndexLocalPartitionTrl), nameof(ListIndexLocalPartition), "Index LocalPartition.");

        /// <summary>
        /// NVL treats a NULL LOCALITY as 'GLOBAL', so a NULL yields 'false'.
        /// </summary>
        private static string indexLocalPartitionSql =
                @"select DECODE(NVL(LOCALITY, 'GLOBAL'), 'LOCAL', 'true', 'GLOBAL', 'false') ""LOCAL_PARTITION"" from SYS.{0}_PART_INDEXES where owner = :f1 and index_name = :f2 and table_name = :f3";

        public static void Init()
        {
            // The same text is formatted twice: "DBA" makes SYS.DBA_PART_INDEXES and "ALL" makes
            // SYS.ALL_PART_INDEXES.
            ListIndexLocalPartition.Add(string.Format(indexLocalPartitionSql, "DBA"), "Oracle", "8.1", "DBA");
            ListIndexLocalPartition.Add(string.Format(indexLocalPartitionSql, "ALL"), "Oracle", "8.1", "NONDBA");
        }

        public bool LocalPartition
        {
            get
            {
                FastTable table = FastTable;
                // If no row matches, for example because the index is not partitioned, the result
                // is false. Otherwise the 'true' or 'false' text is parsed.
                return table.Rows.Count != 0 && bool.Parse(table.Rows[0]["LOCAL_PARTITION"].ToString());
            }
        }
    }
}
