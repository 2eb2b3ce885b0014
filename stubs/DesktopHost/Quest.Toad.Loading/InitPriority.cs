// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Loading
{
    /// <summary>Order of the plug-ins' start steps (lowest value first).</summary>
    public enum InitPriority
    {
        Highest = 0,
        High = 10,
        Data = 20,
        Normal = 50,
        BelowNormal = 65,
        Low = 80,
        Low1 = 85,
        Lowest = 100, Customize = 90,
        Medium = 50,
        DatabaseInitialization = 15,
        HIGHEST = Highest, First = Highest, Level1 = High, C2 = High, DB2CorePriority = Data,
        WaitForMainConnection = 30, Standard = Normal, Object = Normal, ObjectTrl = Normal, OBJECTS = Normal,
        Properties = 55, Priority99 = 60, Lower = Low1, FileLowest = Lowest,
        // SAP ASE/SA part (010):
        HighPriority = High, LastInit = 110
    }
}
