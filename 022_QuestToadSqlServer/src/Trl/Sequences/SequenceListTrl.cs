/*
 * Lists a database's sequences as child nodes. The constructor filters sys.objects to type SO.
 * Each returned row's Owner and Name become a SequenceTrl in the database that the parser keeps as
 * its Schema.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Sequences
{
    /// <summary>The sequences of a database (sys.objects of type 'SO').</summary>
    public sealed class SequenceListTrl : LhsListInSchemaSqlTrl, ITrlWithDatabaseAsSchema
    {
        public SequenceListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // The quotes are doubled for use inside a T-SQL N'...' literal. Writing single quotes
            // would change the text that ListSysObjects receives.
            ListSysObjects("''SO''");
        }

        public override string Name
        {
            get { return Global.GetString("Sequences"); }
            // Ignoring assignments keeps the caption fixed at the localized "Sequences".
            set { }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return SequenceTrl.GetSequenceTrl(Connection, Parser.Schema, (string)row["Owner"], (string)row["Name"]);
        }

        public static SequenceListTrl GetSequenceListTrl(IConnection conn, string database)
        {
            return new SequenceListTrl(new TrlParser(conn.TypeTrl) { Type = SequenceTrl.TrlType, Schema = database }.Trl, conn);
        }
    }
}
