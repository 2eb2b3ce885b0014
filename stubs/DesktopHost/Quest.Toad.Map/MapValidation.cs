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
    }
}
