// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Cache
{
    /// <summary>Whether a node's data is still being worked out.</summary>
    public enum LiveCacheProcessing { Done, Processing, Queued }
}
