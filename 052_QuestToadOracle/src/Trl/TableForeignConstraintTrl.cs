/*
 * Lists the column pairs of one foreign-key constraint. Each row gives the constraint's owner,
 * table and column, together with the owner, table and column of the constraint it references. The
 * DBA and ALL variants differ only in the dictionary views they read.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl
{
   public sealed class TableForeignConstraintTrl : Quest.Toad.Trl.SqlTrl
   {
      private static readonly Sql sqlStatement = new Sql(typeof(TableForeignConstraintTrl), "TableForeignConstraintTrl", "Table Foreign Constraint Columns");

      /// <summary>
      /// Here :f2 is matched against CONSTRAINT_NAME, not a table name, so the object part of the
      /// URI must name the constraint. Only constraints of type 'R' match. The referenced
      /// constraint is found through R_OWNER and R_CONSTRAINT_NAME, and the columns on both sides
      /// are paired by POSITION. For a key on (A, B) that references (X, Y), the result is two
      /// rows: A with X at position 1, and B with Y at position 2.
      /// </summary>
      private static string queryTextUser =
      @"SELECT my_con.OWNER OWNER, my_con.TABLE_NAME TABLE_NAME, my_con.CONSTRAINT_NAME CONSTRAINT_NAME, f_con.OWNER R_OWNER, f_con.TABLE_NAME R_TABLE_NAME, f_con.CONSTRAINT_NAME R_CONSTRAINT_NAME, my_col.COLUMN_NAME COLUMN_NAME, f_col.COLUMN_NAME R_COLUMN_NAME, my_col.POSITION POSITION FROM SYS.ALL_CONSTRAINTS my_con, SYS.ALL_CONSTRAINTS f_con, SYS.ALL_CONS_COLUMNS my_col, SYS.ALL_CONS_COLUMNS f_col WHERE my_con.OWNER = :f1 AND my_con.CONSTRAINT_NAME = :f2 AND  my_con.R_OWNER = f_con.OWNER AND my_con.CONSTRAINT_TYPE = 'R' AND my_con.R_CONSTRAINT_NAME = f_con.CONSTRAINT_NAME AND my_col.OWNER = my_con.OWNER AND my_col.CONSTRAINT_NAME = my_con.CONSTRAINT_NAME AND my_col.TABLE_NAME = my_con.TABLE_NAME AND f_col.OWNER = f_con.OWNER AND f_col.CONSTRAINT_NAME = f_con.CONSTRAINT_NAME AND f_col.TABLE_NAME = f_con.TABLE_NAME AND my_col.POSITION = f_col.POSITION ORDER BY POSITION";

      private static string queryTextDba =
      @"SELECT my_con.OWNER OWNER, my_con.TABLE_NAME TABLE_NAME, my_con.CONSTRAINT_NAME CONSTRAINT_NAME, f_con.OWNER R_OWNER, f_con.TABLE_NAME R_TABLE_NAME, f_con.CONSTRAINT_NAME R_CONSTRAINT_NAME, my_col.COLUMN_NAME COLUMN_NAME, f_col.COLUMN_NAME R_COLUMN_NAME, my_col.POSITION POSITION FROM SYS.DBA_CONSTRAINTS my_con, SYS.DBA_CONSTRAINTS f_con, SYS.DBA_CONS_COLUMNS my_col, SYS.DBA_CONS_COLUMNS f_col WHERE my_con.OWNER = :f1 AND my_con.CONSTRAINT_NAME = :f2 AND  my_con.R_OWNER = f_con.OWNER AND my_con.CONSTRAINT_TYPE = 'R' AND my_con.R_CONSTRAINT_NAME = f_con.CONSTRAINT_NAME AND my_col.OWNER = my_con.OWNER AND my_col.CONSTRAINT_NAME = my_con.CONSTRAINT_NAME AND my_col.TABLE_NAME = my_con.TABLE_NAME AND f_col.OWNER = f_con.OWNER AND f_col.CONSTRAINT_NAME = f_con.CONSTRAINT_NAME AND f_col.TABLE_NAME = f_con.TABLE_NAME AND my_col.POSITION = f_col.POSITION ORDER BY POSITION";

      public TableForeignConstraintTrl(string uri, IConnection conn) : base(uri, conn)
      {
         Sql = sqlStatement;
         TrlParser parser = new TrlParser(uri);
         // Schema fills the owner slot :f1 and the object name fills the constraint slot :f2.
         Parameters = new object[] {parser.Schema, parser.DatabaseObject };
      }

      public static void Init()
      {
         sqlStatement.Add(queryTextDba,"Oracle","8.1","DBA");
         sqlStatement.Add(queryTextUser,"Oracle","8.1","NONDBA");
      }
      protected override object EncapsulateData(object data)
      {
         return new DBObjectLiveCache(this,data);
      }
   }
}
