// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.Toad.Db;

namespace Quest.Toad.Exceptions
{
    /// <summary>A database error whose message the connection already translated for the user.</summary>
    public class ProcessedExecutionException : DatabaseException
    {
        public ProcessedExecutionException(string message, IConnection connection, Exception innerException) : base(message, connection, innerException) { }

        public ProcessedExecutionException(string message, int errorNumber, int errorLine, int errorPosition, IConnection connection, Exception innerException, bool locked, string name)
            : base(message, connection, innerException)
        {
            ErrorNumber = errorNumber;
            ErrorLine = errorLine;
            ErrorPosition = errorPosition;
            Locked = locked;
            Name = name;
        }
    }
}
