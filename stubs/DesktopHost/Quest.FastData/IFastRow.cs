// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    /// <summary>A row of values read from a FastTable.</summary>
    public partial interface IFastRow
    {
        object this[int index] { get; set; }
        object this[string columnName] { get; set; }
        object[] ItemArray { get; }
        FastTable Table { get; }
    }
}
