// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Exceptions
{
    public partial class DatabaseBulkException
    {
        /// <summary>A bulk import failed: the rows that were discarded, how many, and how many were imported before.</summary>
        public DatabaseBulkException(string message, int errorCode, IConnection connection, Exception innerException, FastTable discardedRows, int discarded, int imported)
            : base(message, connection, innerException)
        {
            Rows = discardedRows;
            Discarded = discarded;
            Imported = imported;
        }
        public int Discarded { get; private set; }
        public int Imported { get; private set; }
    }
}
