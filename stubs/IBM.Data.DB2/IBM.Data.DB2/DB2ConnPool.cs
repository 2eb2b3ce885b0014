// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
namespace IBM.Data.DB2
{
    /// <summary>The client's connection pool settings.</summary>
    public static class DB2ConnPool
    {
        /// <summary>The debug session information sent with new connections (for the stored procedure debugger).</summary>
        public static string DebugInfo { get; private set; }

        public static void SetDebugInfo(string debugInfo) { DebugInfo = debugInfo; }
    }
}
