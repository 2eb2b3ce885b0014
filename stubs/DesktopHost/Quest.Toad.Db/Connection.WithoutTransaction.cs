// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>Runs a statement on a session of the given kind outside the connection's open transaction (committed at once).</summary>
        public int ExecuteWithoutTransaction(ConnectionType type, string sql, params object[] parameters)
        {
            IDbConnection db = Db(type);
            try
            {
                lock (SyncObject(db))
                {
                    using (IDbCommand cmd = CreateCommand(db, sql, parameters))
                    {
                        cmd.Transaction = null;
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            finally { Release(db); }
        }
    }
}
