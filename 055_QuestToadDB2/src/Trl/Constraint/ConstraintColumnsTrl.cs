/*
 * Shows the key columns of one DB2 constraint as a table, one row per column with its position,
 * type name and nullability. Init builds the shared Sql objects once, and each constructor then
 * picks one of them. The constraint name, schema and table are bound in the same order as the
 * three placeholders. CreateTrl turns each result row into a child column node under this
 * location.
 */
using System;
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.FastData;
using System.Windows.Forms;
using Quest.Toad.Dov;

namespace Quest.Toad.DB2.Trl.Constraint
{
    /// <summary>
    /// Constraint Key columns FastTable
    /// </summary>
    public sealed class ConstraintColumnsTrl : SqlTrl
    {
        /// <summary>
        /// Assigned only by Init. It holds the syscat query for DB2 plus a SYSIBM text registered
        /// for DB2ZOS. It stays null until Init runs, so a constructor run before Init copies a
        /// null Sql.
        /// </summary>
        static Sql sqlConstraintColumns;
        static Sql sqlConstraintColumnsZosFK;

        /// <summary>
        /// Defaults to "PrimaryKey", so the four-argument constructor always takes the general
        /// query.
        /// </summary>
        readonly string m_constraintType = "PrimaryKey";
        public ConstraintColumnsTrl(string trl, TrlParser parser, IConnection conn, string constraintName)
            : base(trl, conn)
        {
            Parameters = new object[] { constraintName, parser.Schema, parser.DatabaseObject };
            Sql = sqlConstraintColumns;
        }

        public ConstraintColumnsTrl(string trl, TrlParser parser, IConnection conn, string constraintName, string constraintsType)
            : base(trl, conn)
        {
            this.m_constraintType = constraintsType;
            Parameters = new object[] { constraintName, parser.Schema, parser.DatabaseObject };
            // Only a DB2ZOS connection asking for "ForeignKey" uses the index-based query. Any
            // other type string, including an unexpected one, falls back to the general query.
            if (conn.Type == "DB2ZOS" && m_constraintType == "ForeignKey")
                Sql = sqlConstraintColumnsZosFK;
            else
                Sql = sqlConstraintColumns;
        }


        public static void Init()
        {
            // Joins SYSINDEXES, SYSKEYS and SYSCOLUMNS, so the first parameter is matched against
            // an index name (i.name) rather than a constraint name.
            string constrColsZosFK = "select ik.colname as Column, ik.colseq as Position, c.coltype as TYPENAME, " +
              " (case (c.NULLS) when 'Y' then 'Yes' when 'N' then 'No' end) as Null " +
              " from sysibm.sysindexes i, sysibm.syscolumns c, sysibm.syskeys ik " +
              " where i.name = ik.ixname and i.creator = ik.ixcreator " +
              " and i.tbname = c.tbname and i.tbcreator = c.tbcreator " +
              " and c.name = ik.colname " +
              " and i.name = ? and i.creator = ? and i.tbname = ? " +
              " order by ik.colseq for fetch only with UR";

            string constrColsZOS = "select c.NAME as Column, k.COLSEQ as Position, " +
               " c.TYPENAME, " +
              " (case (c.NULLS) when 'Y' then 'Yes' when 'N' then 'No' end) as Null " +
              " from SYSIBM.SYSCOLUMNS c, SYSIBM.SYSKEYCOLUSE k " +
              " where k.TBNAME = c.TBNAME and k.TBCREATOR = c.TBCREATOR and k.COLNAME = c.NAME " +
              " and k.CONSTNAME = ? and k.TBCREATOR = ? and k.TBNAME = ? " +
              " order by k.COLSEQ for fetch only with UR";

            sqlConstraintColumns = new Sql(typeof(ConstraintColumnsTrl), "ConstraintColumns", "Constraint Columns",
             "select c.ColName as Column, k.ColSeq as Position, " +
             " c.TypeName, " +
             " (case (c.Nulls) when 'Y' then 'Yes' when 'N' then 'No' end) as Null " +
             " from syscat.Columns c, syscat.KeyColUse k " +
             " where k.TabName = c.TabName and k.TabSchema = c.TabSchema and k.ColName = c.ColName " +
             " and k.ConstName = ? and k.TabSchema = ? and k.TabName = ? " +
             " order by k.ColSeq for fetch only with UR", "DB2", "8.1");
            // Registers the SYSIBM.SYSKEYCOLUSE text as the DB2ZOS form of the same Sql object, so
            // both platforms share one name and description.
            sqlConstraintColumns.Add(constrColsZOS, "DB2ZOS", "8.1");




            sqlConstraintColumnsZosFK = new Sql(typeof(ConstraintColumnsTrl), "ConstraintColumnsZosFK", "Constraint Columns",
            constrColsZosFK, "DB2ZOS", "8.1");
        }
        public override string Name
        {
            get { return Quest.Toad.Util.Global.GetString("Constraint Columns"); }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Column 0 is the column name. Trailing blanks are trimmed before encoding, so "ID   "
            // is encoded as "ID" and appended after a slash to form the child's path.
            return new ColumnTrl(Location + '/' + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
        }
    }
}
