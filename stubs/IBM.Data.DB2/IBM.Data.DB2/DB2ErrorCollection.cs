// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System.Collections.Generic;

namespace IBM.Data.DB2
{
    public class DB2ErrorCollection : List<DB2Error> { }
}
