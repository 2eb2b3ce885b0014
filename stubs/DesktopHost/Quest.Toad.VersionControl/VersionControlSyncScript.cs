// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Trl;

namespace Quest.Toad.VersionControl
{
    /// <summary>The script that brings the database in line with the objects' versions in the repository.</summary>
    public partial class VersionControlSyncScript
    {
        public string Script { get; set; }
        public IList<ITrl> Objects { get; } = new List<ITrl>();
    }
}
