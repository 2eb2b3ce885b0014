// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Trl
{
    /// <summary>A node that tells when its data was updated.</summary>
    public partial interface ITrlUpdate
    {
        event EventHandler Updated;
    }
}
