// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Map
{
    /// <summary>Edition checks of the host (this build is the base edition).</summary>
    public static partial class MapValidation
    {
        public static bool IsAnalystProEdition { get { return false; } }

        /// <summary>Whether the freeware edition may use this connection's feature; no edition key is present here, so it may not.</summary>
        public static bool IsValidFreeware(Quest.Toad.Db.IConnection connection) { return false; }
    }
}
