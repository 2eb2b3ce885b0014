/*
 * Builds a sequence node from connection, database, owner and name. The location is made under TRL
 * type SEQUENCE by the shared SqlObjectTrl helper.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Sequences
{
    /// <summary>The node of a sequence (TRL type SEQUENCE).</summary>
    public class SequenceTrl : SqlObjectTrl
    {
        public const string TrlType = "SEQUENCE";

        public SequenceTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static SequenceTrl GetSequenceTrl(IConnection conn, string database, string owner, string name)
        {
            return new SequenceTrl(GetObjectTrlLocation(conn, "SEQUENCE", database, owner, name), conn);
        }
    }
}
