/*
 * Answers whether one table belongs to a queue table, either as the queue table itself or as one
 * of its AQ$_ helper tables, and returns the answer through IsQueue.
 */
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl
{
    public sealed class TableIsQueueTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TableIsQueueTrl), "TableIsQueueTrl", "Table is queue or not");

        /// <summary>
        /// The helper tables match AQ$_&lt;queue table&gt; with the suffixes _NR, _H, _I, _T and
        /// _S; :f2 is compared with TABLE_NAME, so the queue table and its helper tables all find a match.
        /// </summary>
        private static string queryTextDba =
            @"SELECT TABLE_NAME FROM   SYS.DBA_TABLES T, SYS.DBA_QUEUE_TABLES Q WHERE  T.OWNER = :f1 AND Q.OWNER = T.OWNER AND (T.TABLE_NAME = Q.QUEUE_TABLE OR T.TABLE_NAME = 'AQ$_' || Q.QUEUE_TABLE || '_NR' OR T.TABLE_NAME = 'AQ$_' || Q.QUEUE_TABLE || '_H' OR T.TABLE_NAME = 'AQ$_' || Q.QUEUE_TABLE || '_I' OR T.TABLE_NAME = 'AQ$_' || Q.QUEUE_TABLE || '_T' OR T.TABLE_NAME = 'AQ$_' || Q.QUEUE_TABLE || '_S') AND T.TABLE_NAME = :f2";

        /// <summary>
        /// Reads USER_TABLES and USER_QUEUE_TABLES with no owner column to join on. Only the
        /// current schema's tables are seen, and :f1 only needs to be non-null.
        /// </summary>
        private static string queryTextUser =
            @"SELECT TABLE_NAME FROM   SYS.USER_TABLES T, SYS.USER_QUEUE_TABLES Q WHERE :f1 IS NOT NULL AND (T.TABLE_NAME = Q.QUEUE_TABLE OR T.TABLE_NAME = 'AQ$_' || Q.QUEUE_TABLE || '_NR' OR T.TABLE_NAME = 'AQ$_' || Q.QUEUE_TABLE || '_H' OR T.TABLE_NAME = 'AQ$_' || Q.QUEUE_TABLE || '_I' OR T.TABLE_NAME = 'AQ$_' || Q.QUEUE_TABLE || '_T' OR T.TABLE_NAME = 'AQ$_' || Q.QUEUE_TABLE || '_S') AND T.TABLE_NAME = :f2";

        public TableIsQueueTrl(string uri, IConnection conn)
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
        /// True when any row came back. A table that matches more than one queue table yields
        /// several rows but the same answer. For example, with a queue table ORDERS_QT, :f2 =
        /// "AQ$_ORDERS_QT_H" returns a row and gives true, while a plain table with no queue
        /// returns none and gives false.
        /// </summary>
        public bool IsQueue
        {
            get 
            {
                if (FastTable != null && FastTable.Rows != null &&
                    FastTable.Rows.Count > 0)
                    return true;
                else
                    return false;
            }
        }
    }
}
