/*
 * Looks up the table a DB2 index belongs to and turns each result row into a ColumnTrl child under
 * this location. Init must run before construction, so that the shared Sql is set. The constructor
 * binds the schema and index name taken from the path.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Index
{
   public sealed class IndexTableTrl : SqlTrl
   {
      private static Sql m_sqlIndexTableTrl;

      public IndexTableTrl(string trl, TrlParser parser, IConnection conn)
         : base(trl, conn)
      {
         // Schema first, then the object, to match the indschema and indname placeholders in that
         // order.
         this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
         this.Sql = m_sqlIndexTableTrl;
      }
      public IndexTableTrl(string trl, IConnection conn)
         : this(trl, new TrlParser(trl), conn)
      {
      }

      public static void Init()
      {
         // There is no null check, so each Init call replaces the shared Sql object.
         m_sqlIndexTableTrl = new Sql(typeof(IndexTableTrl), "IndexTable", "Get the table for an index",
            "select ix.tabschema, ix.tabname " +
            "from syscat.indexes ix left outer join syscat.tables tb on ix.tabschema = tb.tabschema and ix.tabname = tb.tabname " +
            "where ix.indschema = ? and ix.indname = ? and tb.type = 'T' for fetch only with UR", "DB2", "8.1");
      }
      public override string Name
      {
         get
         {
            return Global.GetString("Index Tables");
         }
      }

      protected override ITrl CreateTrl(FastRow row)
      {
         // Uses the trimmed, encoded table name from the second column as the next path segment.
         return new ColumnTrl(Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()), Connection);
      }
   }		// IndexTableTrl


}			// namespace Quest.Toad.DB2.Trl.Index
