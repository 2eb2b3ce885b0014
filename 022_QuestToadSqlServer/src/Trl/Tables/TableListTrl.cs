/*
 * Lists a database's user tables. The constructor filters sys.objects to type U, and each row's
 * Owner and Name become a TableTrl in the database held as the parser's Schema.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Tables
{
    /// <summary>The tables of a database (sys.objects of type 'U').</summary>
    public sealed class TableListTrl : LhsListInSchemaSqlTrl, ITrlWithDatabaseAsSchema
    {
        public TableListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // Only U is listed, so system tables (type S) do not appear.
            ListSysObjects("''U''");
        }

        public override string Name
        {
            get { return Global.GetString("Tables"); }
            set { }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return TableTrl.GetTableTrl(Connection, Parser.Schema, (string)row["Owner"], (string)row["Name"]);
        }

        public static TableListTrl GetTableListTrl(IConnection conn, string database)
        {
            // The parser's Schema slot carries the database, which CreateTrl reads back through
            // Parser.Schema.
            return new TableListTrl(new TrlParser(conn.TypeTrl) { Type = TableTrl.TrlType, Schema = database }.Trl, conn);
        }
    }
}
