// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    /// <summary>Whether a column is left out of the statements an adapter builds for saving edits.</summary>
    public enum ExcludeAdapterStates { Never, Always, WhenNull, Force, SetExcludeAdapter, NoAdapter, NotExcluded, AdapterOnly,
        // Oracle part (052):
        OverLimit,
        // names the DB2 plug-in uses
        Excluded, }
}
