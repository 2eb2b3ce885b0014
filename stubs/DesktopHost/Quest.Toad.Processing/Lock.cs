// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

namespace Quest.Toad.Processing
{
    /// <summary>Locks a connection's session object (Monitor).</summary>
    public static partial class Lock
    {
        public static void Acquire(object syncObject) { Monitor.Enter(syncObject); }
        public static void Release(object syncObject) { Monitor.Exit(syncObject); }
    }
}
