// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Exceptions
{
    public partial class DatabaseException
    {
        public DatabaseException(string message, Exception innerException, IConnection connection, IDbConnection session) : base(message, innerException) { Connection = connection; }

        /// <summary>Where the server reports the error: its number, line and position, whether the object is locked, the object's name.</summary>
        public int ErrorNumber { get; set; }
        public int ErrorLine { get; set; }
        public int ErrorPosition { get; set; }
        public bool Locked { get; set; }
        public string Name { get; set; }
    }
}
