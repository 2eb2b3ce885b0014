/*
 * Lists every subpartition of one index. Rows are sorted by index name, then partition name, then
 * subpartition position (columns 1, 2 and 4). The constructor binds schema and index name from the
 * URI to :f1 and :f2, and Init registers DBA_IND_SUBPARTITIONS and ALL_IND_SUBPARTITIONS forms of
 * the text.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    public sealed class IndexSubpartitionListTrl : SqlTrl
    {
        public IndexSubpartitionListTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = sqlStatement;

            var trlParser = new TrlParser(uri);

            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
        }

        private static readonly Sql sqlStatement = new Sql(typeof(IndexSubpartitionListTrl), "IndexSubpartitionList", "Index Subpartition List");

        /// <summary>
        /// NUM_ROWS is turned into -1 when NULL, but the other columns are returned as the view
        /// gives them.
        /// </summary>
        private static string queryText =
                @"select index_name, partition_name, subpartition_name, subpartition_position, high_value, tablespace_name, freelists, LAST_ANALYZED, nvl(NUM_ROWS, -1) NUM_ROWS, COMPRESSION  FROM SYS.{0}_IND_SUBPARTITIONS WHERE index_owner = :f1 and index_name = :f2 order by 1, 2, 4";

        public static void Init()
        {
            sqlStatement.Add(string.Format(queryText, "DBA"), "Oracle", "8.1", "DBA");
            sqlStatement.Add(string.Format(queryText, "ALL"), "Oracle", "8.1", "NONDBA");
        }
    }
}
