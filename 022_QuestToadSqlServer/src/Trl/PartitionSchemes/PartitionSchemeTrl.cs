/*
 * Builds the node of a partition scheme. GetTrl forms its location from the database and name with
 * no owner, because partition schemes belong to no schema.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.PartitionSchemes
{
    /// <summary>The node of a partition scheme (TRL type PARTITIONSCHEME).</summary>
    public class PartitionSchemeTrl : SqlObjectTrl
    {
        public const string TrlType = "PARTITIONSCHEME";

        public PartitionSchemeTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static PartitionSchemeTrl GetTrl(IConnection conn, string database, string name)
        {
            return new PartitionSchemeTrl(GetObjectTrlLocation(conn, "PARTITIONSCHEME", database, null, name), conn);
        }
    }
}
