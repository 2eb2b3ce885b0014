// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Grouping
{
    public partial class NodeCollection : List<Node>
    {
    }
}
