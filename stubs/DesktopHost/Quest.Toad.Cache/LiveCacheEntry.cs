// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Cache
{
    /// <summary>The state of a node's data in the live cache.</summary>
    public partial class LiveCacheEntry
    {
        public LiveCacheProcessing Processing { get; set; }
    }
}
