/*
 * Builds the location and node of a default from its database, owner and name. Both factories form
 * the same location; one returns the string and the other wraps it with the connection.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Defaults
{
    /// <summary>The node of a default (TRL type DEFAULT).</summary>
    public class DefaultTrl : SqlObjectTrl
    {
        public const string TrlType = "DEFAULT";

        public DefaultTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static string GetDefaultTrlLocation(IConnection conn, string database, string owner, string name)
        {
            return GetObjectTrlLocation(conn, "DEFAULT", database, owner, name);
        }

        public static DefaultTrl GetDefaultTrl(IConnection conn, string database, string owner, string name)
        {
            return new DefaultTrl(GetObjectTrlLocation(conn, "DEFAULT", database, owner, name), conn);
        }
    }
}
