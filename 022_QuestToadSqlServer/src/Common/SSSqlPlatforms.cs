using System;

namespace Quest.Toad.SqlServer.Common
{
    /// <summary>
    /// The SQL Server platform (and version family) a connection is on; scripts differ by it.
    /// </summary>
    [Flags]
    public enum SSSqlPlatforms
    {
        None = 0,
        SqlServer2000 = 1,
        SqlServer2005 = 2,
        SqlServer2008 = 4,
        SqlServer2012 = 8,
        SqlServer2014 = 16,
        SqlServer2016 = 32,
        Azure = 64,
        PDW = 128
    }
}
