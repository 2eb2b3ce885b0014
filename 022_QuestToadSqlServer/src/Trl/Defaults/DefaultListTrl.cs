/*
 * Lists the defaults of the database named in the TRL's Schema part and turns each row into a
 * DefaultTrl with its owner and name.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Defaults
{
    /// <summary>The defaults of a database (sys.objects of type 'D').</summary>
    public sealed class DefaultListTrl : LhsListInSchemaSqlTrl, ITrlWithDatabaseAsSchema
    {
        public DefaultListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // The object type is given with doubled quotes, the form a literal takes inside the
            // quoted text of a dynamic SQL query.
            ListSysObjects("''D''");
        }

        public override string Name
        {
            get { return Global.GetString("Defaults"); }
            set { }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return DefaultTrl.GetDefaultTrl(Connection, Parser.Schema, (string)row["Owner"], (string)row["Name"]);
        }

        public static DefaultListTrl GetDefaultListTrl(IConnection conn, string database)
        {
            return new DefaultListTrl(new TrlParser(conn.TypeTrl) { Type = DefaultTrl.TrlType, Schema = database }.Trl, conn);
        }
    }
}
