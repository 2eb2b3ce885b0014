// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Notification
{
    /// <summary>A provider session of a connection was created, is closing, closed, or had a command cancelled.</summary>
    public partial class ADOConnectionEventArgs : EventArgs
    {
        public ADOConnectionEventArgs(IConnection connection, IDbConnection adoConnection)
        {
            Connection = connection;
            ADOConnection = adoConnection;
        }

        public IConnection Connection { get; }

        public IDbConnection ADOConnection { get; }
    }
}
