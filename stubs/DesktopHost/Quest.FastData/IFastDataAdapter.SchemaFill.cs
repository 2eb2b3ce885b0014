// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    public partial interface IFastDataAdapter
    {
        /// <summary>The ADO.NET adapter underneath (its select command).</summary>
        IDbDataAdapter DbDataAdapter { get; }
        /// <summary>The columns of each result set, without rows.</summary>
        IEnumerable<IFastTable> FillSchema();
    }
}
