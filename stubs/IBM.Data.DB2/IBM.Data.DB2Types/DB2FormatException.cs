// Stand-in for the IBM Data Server .NET provider (not served): only the members the DB2 part calls.
using System;

namespace IBM.Data.DB2Types
{
    /// <summary>Thrown when text does not have the form of the DB2 type it is parsed as.</summary>
    [Serializable]
    public class DB2FormatException : FormatException
    {
        public DB2FormatException() { }
        public DB2FormatException(string message) : base(message) { }
        public DB2FormatException(string message, Exception innerException) : base(message, innerException) { }
    }
}
