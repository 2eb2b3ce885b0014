// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.CodeInsight
{
    /// <summary>An object a chunk of code defines, with the object types it may stand for.</summary>
    public partial class ObjectInsight
    {
        public List<string> Types { get; } = new List<string>();
    }
}
