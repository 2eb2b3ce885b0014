// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Trl
{
    /// <summary>A node of a data source with object-level access keys.</summary>
    public interface ITrlObjectLevelKey
    {
        bool UseOLA { get; }
        Dictionary<string, string> SharedOLAKeysToUpdate { get; }
        Dictionary<string, string> PrivateOLAKeysToUpdate { get; }
    }
}
