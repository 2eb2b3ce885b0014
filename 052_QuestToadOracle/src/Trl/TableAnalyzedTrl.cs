/*
 * Fetches the last analyzed date of one table. The constructor takes the owner and table name from
 * the URI as bind values, Init registers the query text against the DBA and ALL table views, and
 * the fetched data is wrapped in a DBObjectLiveCache tied to this node.
 */
using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl
{
    public sealed class TableAnalyzedTrl : SqlTrl
    {
        private static readonly Sql ListTableAnalyzeDate = new Sql(typeof(TableAnalyzedTrl), "ListTableAnalyzeDate", "List Analyze Date for a specific table.");

        /// <summary>
        /// Init fills {0} with a view name; :f1 is the owner and :f2 is the table name.
        /// </summary>
        private static string tableAnalyzeSql =
 "select last_analyzed from {0} \n  where owner = :f1\n  and table_name = :f2\n";
      public TableAnalyzedTrl(string uri, IConnection conn)
          : base(uri, conn)
      {
          Sql = ListTableAnalyzeDate;
          TrlParser parser = new TrlParser(uri);
          Parameters = new object[] {parser.Schema, parser.DatabaseObject };
      }

        public static void Init()
        {
            ListTableAnalyzeDate.Add( string.Format(tableAnalyzeSql, "SYS.DBA_TABLES"), "Oracle", "8.1", "DBA");
            ListTableAnalyzeDate.Add( string.Format(tableAnalyzeSql, "SYS.ALL_TABLES"), "Oracle", "8.1", "NONDBA");
        }

      protected override object EncapsulateData(object data)
      {
         return new DBObjectLiveCache(this, data);
      }
   }
}
