// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System;

namespace IBM.Data.DB2
{
    /// <summary>How a bulk copy treats identity values and the table.</summary>
    [Flags]
    public enum DB2BulkCopyOptions
    {
        Default = 0,
        KeepIdentity = 1,
        TableLock = 2,
        Truncate = 4,
    }
}
