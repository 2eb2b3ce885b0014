// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    /// <summary>An object folder whose objects have columns.</summary>
    public partial interface ITrlHasColumnList
    {
        bool HasColumnList { get; }
    }
}
