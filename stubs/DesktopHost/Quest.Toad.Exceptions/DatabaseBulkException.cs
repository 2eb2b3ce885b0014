// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Exceptions
{
    /// <summary>A bulk import of rows into a table failed; holds the rows of the failed batch.</summary>
    [Serializable]
    public partial class DatabaseBulkException : DatabaseException
    {
        public DatabaseBulkException(string message, IConnection connection, FastTable rows) : base(message, connection)
        {
            Rows = rows;
        }

        [NonSerialized]
        private FastTable _rows;
        public FastTable Rows { get { return _rows; } private set { _rows = value; } }
    }
}
