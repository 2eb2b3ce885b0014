// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System.Data.Common;

namespace IBM.Data.DB2
{
    public class DB2Exception : DbException
    {
        public DB2Exception(string message) : base(message)
        {
            Errors = new DB2ErrorCollection();
            Errors.Add(new DB2Error(message, "08001", -30081));
        }
        public DB2ErrorCollection Errors { get; private set; }
    }
}
