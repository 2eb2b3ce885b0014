// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 value does not fit the .NET type it is converted to without losing digits.</summary>
    public class DB2TruncateException : Exception
    {
        public DB2TruncateException() { }
        public DB2TruncateException(string message) : base(message) { }
    }
}
