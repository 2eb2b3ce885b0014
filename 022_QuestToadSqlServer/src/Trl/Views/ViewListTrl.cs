/*
 * Lists a database's views. The constructor filters sys.objects to type V, and each row's Owner
 * and Name become a ViewTrl in the database held as the parser's Schema.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Views
{
    /// <summary>The views of a database (sys.objects of type 'V').</summary>
    public sealed class ViewListTrl : LhsListInSchemaSqlTrl, ITrlWithDatabaseAsSchema
    {
        public ViewListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // The quotes are doubled for an N'...' literal; list several codes comma-separated, as
            // the stored procedure list does.
            ListSysObjects("''V''");
        }

        public override string Name
        {
            get { return Global.GetString("Views"); }
            set { }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return ViewTrl.GetViewTrl(Connection, Parser.Schema, (string)row["Owner"], (string)row["Name"]);
        }

        public static ViewListTrl GetViewListTrl(IConnection conn, string database)
        {
            // The database is put into Schema, and CreateTrl reads it back as Parser.Schema.
            return new ViewListTrl(new TrlParser(conn.TypeTrl) { Type = ViewTrl.TrlType, Schema = database }.Trl, conn);
        }
    }
}
