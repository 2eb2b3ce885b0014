/*
 * Lists the primary-key and unique constraints of one table as child nodes. Init registers one
 * query for DB2 and another for DB2ZOS, and it must run before any constructor, since each
 * constructor copies the static Sql. For each result row, the first column is trimmed and encoded
 * to form a ColumnTrl path under this node's Location.
 */
using System;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.Table
{
    public sealed class TableConstraintsTrl : SqlTrl
    {
        static Sql sqlConstraintColumns;

        public TableConstraintsTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            // The order matches the placeholders of both query variants: table name first, then
            // schema.
            Parameters = new object[] { parser.DatabaseObject, parser.Schema };
            Sql = sqlConstraintColumns;
        }

        public TableConstraintsTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
        }

        public static void Init()
        {
            sqlConstraintColumns = new Sql(typeof(TableConstraintsTrl), "TableConstraints", "Table Constraints",
                "select ConstName as Name,  Type  from syscat.TabConst  where TabName = ? and TabSchema = ?    and Type in ('P', 'U')    for fetch only with UR",
                "DB2", "8.1");
            // The z/OS variant reads SysIBM.SysIndexes and also returns index type and unique
            // rule, yet CreateTrl uses only column 0.
            sqlConstraintColumns.Add(
                "select d.Name as Name,  d.IndexType as TYPE,  UNIQUERULE  from SysIBM.SysIndexes d  where d.TbName = ? and d.Creator = ?    for fetch only with UR",
                "DB2ZOS", "8.1");
        }

        public override string Name => Global.GetString("Table Constraints");

        protected override ITrl CreateTrl(FastRow row)
        {
            // For example, a name "PK1  " under Location "L" yields "L/" plus the encoded "PK1",
            // with the trailing spaces dropped.
            return new ColumnTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
        }
    }
}
