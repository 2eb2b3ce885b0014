using Quest.Toad.Db;

namespace Quest.Toad.SqlServer.Trl.Triggers
{
    /// <summary>The DML triggers of the tables and views of a database.</summary>
    public static class DMLTriggerListTrl
    {
        /// <summary>The node of one DML trigger.</summary>
        public static DMLTriggersTrl GetDMLTriggerChildTrl(IConnection conn, string database, string owner, string name)
        {
            return new DMLTriggersTrl(SqlObjectTrl.GetObjectTrlLocation(conn, DMLTriggersTrl.TrlType, database, owner, name), conn);
        }
    }
}
