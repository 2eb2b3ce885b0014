// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    /// <summary>A node that stands for a kind of objects (a folder of the browser).</summary>
    public partial interface ITrlType
    {
        bool InSchema { get; }
        string ParentDescription { get; }
        string SubFolder { get; }
    }
}
