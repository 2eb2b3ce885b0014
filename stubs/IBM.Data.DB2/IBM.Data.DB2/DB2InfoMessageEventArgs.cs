// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System;

namespace IBM.Data.DB2
{
    public class DB2InfoMessageEventArgs : EventArgs
    {
        public DB2InfoMessageEventArgs(string message) { Message = message; Errors = new DB2ErrorCollection(); }
        public string Message { get; private set; }
        public DB2ErrorCollection Errors { get; private set; }
    }
}
