/*
 * Builds the node of a database-level trigger. Its location holds the database and trigger name
 * with no owner, because such triggers belong to the database rather than to a schema.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.DatabaseTriggers
{
    /// <summary>The node of a database (DDL) trigger (TRL type DATABASETRIGGER).</summary>
    public class DatabaseTriggerTrl : SqlObjectTrl
    {
        public const string TrlType = "DATABASETRIGGER";

        public DatabaseTriggerTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public static DatabaseTriggerTrl GetDatabaseTriggerTrl(IConnection conn, string database, string name)
        {
            return new DatabaseTriggerTrl(GetObjectTrlLocation(conn, "DATABASETRIGGER", database, null, name), conn);
        }
    }
}
