/*
 * Lists z/OS databases as child nodes, leaving out DSNDB06 and rows of type 'W' and sorting by
 * name. Init registers only a DB2ZOS query and must run before any constructor, because each
 * constructor copies the static Sql. For each row, the name is encoded and appended to Location to
 * form a ColumnTrl.
 */
using System;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.Table
{
    public sealed class TableDatabaseTrl : SqlTrl
    {
        static Sql m_sqlTableTrl;

        public TableDatabaseTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            Parameters = new object[] { parser.DatabaseObject, parser.Schema };
            Sql = m_sqlTableTrl;
        }

        public TableDatabaseTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
        }

        public static void Init()
        {
            // Only a DB2ZOS variant is registered here, so no query is added for the plain DB2
            // key.
            m_sqlTableTrl = new Sql(typeof(TableDatabaseTrl), "TableDatabases", "Table Databases",
                "select SYSIBM.RTRIM(name) as Name from sysibm.sysdatabase where name != 'DSNDB06' and TYPE != 'W' order by name for fetch only with UR",
                "DB2ZOS", "8.1");
        }

        public override string Name => Global.GetString("Table Databases");

        protected override ITrl CreateTrl(FastRow row)
        {
            return new ColumnTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
        }
    }
}
