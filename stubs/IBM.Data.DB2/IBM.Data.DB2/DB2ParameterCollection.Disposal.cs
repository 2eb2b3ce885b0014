// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System;

namespace IBM.Data.DB2
{
    public partial class DB2ParameterCollection : IDisposable
    {
        /// <summary>Releases the parameters (they are removed from the collection).</summary>
        public void Dispose() { Clear(); }
    }
}
