// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Exceptions
{
    /// <summary>An error the database (or its driver) reported for a connection.</summary>
    [Serializable]
    public partial class DatabaseException : Exception
    {
        public DatabaseException(string message) : base(message) { }
        public DatabaseException(string message, IConnection connection) : base(message) { Connection = connection; }
        public DatabaseException(string message, IConnection connection, Exception innerException) : base(message, innerException) { Connection = connection; }
        public DatabaseException(string message, Exception innerException) : base(message, innerException) { }
        public IConnection Connection { get; private set; }
    }
}
