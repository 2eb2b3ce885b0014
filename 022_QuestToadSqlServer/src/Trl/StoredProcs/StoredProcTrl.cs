/*
 * Builds the node of one stored procedure. The location is built from connection, database, owner
 * and name under the STOREDPROC type.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.StoredProcs
{
    /// <summary>The node of a stored procedure (TRL type STOREDPROC).</summary>
    public class StoredProcTrl : SqlObjectTrl
    {
        public const string TrlType = "STOREDPROC";

        public StoredProcTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static StoredProcTrl GetTrl(IConnection conn, string database, string owner, string name)
        {
            // The literal "STOREDPROC" matches TrlType, which the list node uses when building its
            // own location.
            return new StoredProcTrl(GetObjectTrlLocation(conn, "STOREDPROC", database, owner, name), conn);
        }
    }
}
