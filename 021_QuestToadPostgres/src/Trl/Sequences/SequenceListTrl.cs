/*
 * Lists the sequences of one schema as a browser node. The list runs the shared ListSequences
 * query, and CreateTrl turns each row's sequence_name into a SequenceTrl child located under this
 * node.
 */
using Quest.Toad.Db;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.FastData;

namespace Quest.Toad.Postgres.Trl.Sequences
{
    public class SequenceListTrl : PgBaseListTrl
    {
        public SequenceListTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = CommonSql.ListSequences;
            Description = Global.GetString("Sequences {0}", Parser.Schema);
            Name = Global.GetString("Sequences");
        }


        protected override ITrl CreateTrl(FastRow row)
        {
            // A result set without a sequence_name column yields no child for that row.
            if (!row.Table.Columns.Contains("sequence_name"))
                return null;

            // The trimmed, encoded name becomes the last path segment, which SequenceTrl later
            // reads back as its DatabaseObject.
            SequenceTrl trl = new SequenceTrl(Location + "/" + TrlParser.Encode(row["sequence_name"].ToString().TrimEnd()), Connection);
            return trl;
        }

        public override string Name
        {
            get
            {
                // This literal overrides the localized name set in the constructor.
                return "Sequences";
            }
        }

        public override int ImageIndex
        {
            get
            {
                return 106;
            }
        }
    }
}
