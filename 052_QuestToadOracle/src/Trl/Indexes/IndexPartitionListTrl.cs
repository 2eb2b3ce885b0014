/*
 * Fetches the partitions of one index, ordered by PARTITION_POSITION. The constructor binds the
 * schema and index name parsed from the URI to :f1 and :f2. Init registers a DBA_ form and an ALL_
 * form of a single text for version string 8.1.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    public sealed class IndexPartitionListTrl : SqlTrl
    {
        public IndexPartitionListTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = sqlStatement;

            var trlParser = new TrlParser(uri);
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
        }

        private static readonly Sql sqlStatement = new Sql(typeof(IndexPartitionListTrl), "IndexPartitionList", "Index Partition List");

        /// <summary>
        /// The nvl calls turn missing storage numbers into -1, so readers see -1 instead of NULL.
        /// PCT_USED, BLOCKS, EMPTY_BLOCKS and AVG_SPACE are empty literals, which Oracle treats as
        /// NULL. They are returned only as named columns and are not read from the view.
        /// </summary>
        private static string queryText =
                @"select PARTITION_NAME, HIGH_VALUE, HIGH_VALUE_LENGTH, PARTITION_POSITION, TABLESPACE_NAME, LOGGING, nvl(INI_TRANS, -1) ini_trans, nvl(MAX_TRANS, -1) max_trans, nvl(INITIAL_EXTENT, -1) initial_extent, nvl(NEXT_EXTENT, -1) next_extent, nvl(MIN_EXTENT, -1) MIN_EXTENT, nvl(MAX_EXTENT, -1) MAX_EXTENT, nvl(PCT_INCREASE, -1) PCT_INCREASE, nvl(PCT_FREE, -1) PCT_FREE, '' PCT_USED, nvl(FREELISTS, -1) freelists, nvl(FREELIST_GROUPS, -1) freelist_groups, buffer_pool, LAST_ANALYZED, nvl(NUM_ROWS, -1) NUM_ROWS, '' BLOCKS, '' EMPTY_BLOCKS, '' AVG_SPACE, SUBPARTITION_COUNT, COMPRESSION FROM SYS.{0}_IND_PARTITIONS WHERE INDEX_OWNER = :f1 and index_name = :f2 ORDER BY PARTITION_POSITION";

        public static void Init()
        {
            // {0} becomes DBA or ALL, giving SYS.DBA_IND_PARTITIONS or SYS.ALL_IND_PARTITIONS.
            sqlStatement.Add(string.Format(queryText, "DBA"), "Oracle", "8.1", "DBA");
            sqlStatement.Add(string.Format(queryText, "ALL"), "Oracle", "8.1", "NONDBA");
        }
    }
}
