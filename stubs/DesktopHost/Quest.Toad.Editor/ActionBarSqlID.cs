// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Editor
{
    /// <summary>The editor's "current SQL ID" box: asks the provider for the connection's SQL ID and tells it when the user changes it.</summary>
    public static class ActionBarSqlID
    {
        public sealed class SqlIdArgs : EventArgs
        {
            public SqlIdArgs(IConnection connection, IDbConnection dbConnection, string currentSqlID)
            {
                Connection = connection;
                DbConnection = dbConnection;
                CurrentSqlID = currentSqlID;
            }

            public IConnection Connection { get; private set; }
            public IDbConnection DbConnection { get; private set; }
            public string CurrentSqlID { get; set; }
        }

        public static event EventHandler<SqlIdArgs> SqlIdQuery;

        public static event EventHandler<SqlIdArgs> SqlIdChanged;

        /// <summary>The SQL ID the provider reports for the connection (null when none answers).</summary>
        public static string Query(IConnection connection, IDbConnection dbConnection)
        {
            SqlIdArgs args = new SqlIdArgs(connection, dbConnection, null);
            SqlIdQuery?.Invoke(null, args);
            return args.CurrentSqlID;
        }

        public static void Change(IConnection connection, IDbConnection dbConnection, string sqlId)
        {
            SqlIdChanged?.Invoke(null, new SqlIdArgs(connection, dbConnection, sqlId));
        }
    }
}
