// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    /// <summary>An extra column the browser may show next to object names.</summary>
    public abstract partial class TrlExtraColumn
    {
        public abstract string Caption { get; }
        public abstract string Id { get; }
    }
}
