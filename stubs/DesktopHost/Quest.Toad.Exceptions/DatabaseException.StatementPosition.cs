// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Exceptions
{
    public partial class DatabaseException
    {
        /// <summary>A database error with its native code and the place in the statement it refers to.</summary>
        public DatabaseException(string message, int nativeError, int lineNumber, int columnNumber, string sqlState, Exception innerException)
            : base(message, innerException)
        {
            NativeErrorCode = nativeError; LineNumber = lineNumber; ColumnNumber = columnNumber; SqlState = sqlState;
        }

        public int NativeErrorCode { get; private set; }
        public int LineNumber { get; private set; }
        public int ColumnNumber { get; private set; }
        public string SqlState { get; private set; }
    }
}
