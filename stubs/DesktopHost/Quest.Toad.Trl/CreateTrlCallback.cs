// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.FastData;

namespace Quest.Toad.Trl
{
    /// <summary>Makes the child node of a list node for one row of its data.</summary>
    public delegate ITrl CreateTrlCallback(ITrl parent, FastRow row);
}
