/*
 * Builds the node of one table. Its location comes from connection, database, owner and name under
 * TRL type TABLE.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Tables
{
    /// <summary>The node of a table (TRL type TABLE).</summary>
    public class TableTrl : SqlObjectTrl
    {
        public const string TrlType = "TABLE";

        public TableTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static TableTrl GetTableTrl(IConnection conn, string database, string owner, string name)
        {
            return new TableTrl(GetObjectTrlLocation(conn, "TABLE", database, owner, name), conn);
        }
    }
}
