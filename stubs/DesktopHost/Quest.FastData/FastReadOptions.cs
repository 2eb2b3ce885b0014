// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    /// <summary>Options of reading a result set into a FastTable.</summary>
    public partial class FastReadOptions
    {
        public int MaxRows { get; set; }
        /// <summary>Whether large values (LOBs) are read with the rows.</summary>
        public bool ReadLobs { get; set; } = true;
    }
}
