/*
 * Builds the node of a partition function. GetTrl forms its location from the database and name
 * with no owner, because partition functions belong to no schema.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.PartitionFunctions
{
    /// <summary>The node of a partition function (TRL type PARTITIONFUNCTION).</summary>
    public class PartitionFunctionTrl : SqlObjectTrl
    {
        public const string TrlType = "PARTITIONFUNCTION";

        public PartitionFunctionTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static PartitionFunctionTrl GetTrl(IConnection conn, string database, string name)
        {
            return new PartitionFunctionTrl(GetObjectTrlLocation(conn, "PARTITIONFUNCTION", database, null, name), conn);
        }
    }
}
