/*
 * Reads the comment stored for one table from the DBA or ALL comment view, using the owner and
 * table name parsed from the URI, and returns it through Comment.
 */
using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl
{
    public sealed class TableCommentTrl : SqlTrl
    {
        private static readonly Sql ListTableComment = new Sql(typeof(TableCommentTrl), "ListTableComment", "List comments for a specific table.");

        private static string tableCommentSql =
 "Select comments from \n  {0}\n  where owner = :f1\n  and table_name = :f2\n";
      public TableCommentTrl(string uri, IConnection conn)
          : base(uri, conn)
      {
          Sql = ListTableComment;
          TrlParser parser = new TrlParser(uri);
          Parameters = new object[] {parser.Schema, parser.DatabaseObject };
      }

        /// <summary>
        /// Init must run before any instance queries, because it fills the static Sql object that
        /// every instance points to.
        /// </summary>
        public static void Init()
        {
            ListTableComment.Add( string.Format(tableCommentSql, "SYS.DBA_TAB_COMMENTS"), "Oracle", "8.1", "DBA");
            ListTableComment.Add( string.Format(tableCommentSql, "SYS.ALL_TAB_COMMENTS"), "Oracle", "8.1", "NONDBA");
        }

        /// <summary>
        /// Takes the first column of the first row as text; with no rows it returns an empty string
        /// rather than null.
        /// </summary>
        public string Comment
        {
            get
            {
                if( FastTable.Rows.Count > 0) {
                    return FastTable.Rows[0][0].ToString();
                }
                return string.Empty;
            }
        }

      protected override object EncapsulateData(object data)
      {
         return new DBObjectLiveCache(this, data);
      }
   }
}
