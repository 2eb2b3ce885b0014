/*
 * Builds the browser node of an assembly. GetTrl forms its location from the database and name,
 * with no owner, and wraps it with the connection.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Assemblies
{
    /// <summary>The node of a CLR assembly (TRL type ASSEMBLY).</summary>
    public class AssemblyTrl : SqlObjectTrl
    {
        public const string TrlType = "ASSEMBLY";

        public AssemblyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static AssemblyTrl GetTrl(IConnection conn, string database, string name)
        {
            return new AssemblyTrl(GetObjectTrlLocation(conn, "ASSEMBLY", database, null, name), conn);
        }
    }
}
