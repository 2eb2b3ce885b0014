// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>A connection that lists the data types of its database (for the editors' type choices).</summary>
    public interface IDataTypeList
    {
        string[] GetDataTypes();
    }
}
