// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    /// <summary>Reads a query's rows into a FastTable.</summary>
    public partial interface IFastDataAdapter : IDisposable
    {
        void Fill(FastTable table);
        /// <summary>Rows to read before pausing (0: all).</summary>
        int ReadRows { get; set; }
    }
}
