// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.Toad.Db;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>The outcome of a connect the caller asked for: the connection, or the error, or a cancel.</summary>
    public class ConnectionCreatedArgs : EventArgs
    {
        public ConnectionCreatedArgs(IConnection connection, Exception exception, bool canceled)
        {
            Connection = connection;
            Exception = exception;
            Canceled = canceled;
        }

        public IConnection Connection { get; private set; }
        public Exception Exception { get; private set; }
        public bool Canceled { get; private set; }
    }
}
