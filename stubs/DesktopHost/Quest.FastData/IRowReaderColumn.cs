// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    /// <summary>Reads one column's value of the current row.</summary>
    public partial interface IRowReaderColumn
    {
        object GetValue();
    }
}
