// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Exceptions
{
    public partial class DatabaseException
    {
        /// <summary>A server error with its number and position, and whether it means the session waits on a lock.</summary>
        public DatabaseException(string message, int nativeError, int lineNumber, int columnNumber, string sqlState, Exception innerException, bool connectionLocked)
            : this(message, nativeError, lineNumber, columnNumber, sqlState, innerException)
        {
            ConnectionLocked = connectionLocked;
        }

        public bool ConnectionLocked { get; private set; }
    }
}
