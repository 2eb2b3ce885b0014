// Stand-in for the desktop application host framework (not in the repository): the members the DB2 parts call.
using System;
using Quest.Toad.Db;

namespace Quest.Toad.Exceptions
{
    public partial class DatabaseException
    {
        /// <summary>An error with the client's numeric error code (an SQL code).</summary>
        public DatabaseException(string message, int nativeError, IConnection connection, Exception innerException)
            : base(message, innerException)
        {
            Connection = connection;
            NativeError = nativeError;
            ErrorCode = nativeError.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public int NativeError { get; private set; }
    }
}
