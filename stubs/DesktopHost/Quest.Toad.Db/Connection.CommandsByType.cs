// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>An adapter for the SQL on the session of the kind asked for.</summary>
        public ToadDataAdapter Adapter(ConnectionType type, string sql, params object[] parameters)
        {
            return Adapter(Db(type), sql, parameters ?? new object[0]);
        }

        /// <summary>Runs a statement on the session of the kind asked for.</summary>
        public int Execute(ConnectionType type, string sql)
        {
            IDbConnection db = Db(type);
            lock (SyncObject(db))
                using (IDbCommand command = CreateCommand(db, sql))
                    return command.ExecuteNonQuery();
        }
    }
}
