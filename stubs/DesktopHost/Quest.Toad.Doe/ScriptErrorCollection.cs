// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Doe
{
    /// <summary>The errors a page of an editor found in its input.</summary>
    public partial class ScriptErrorCollection : List<ScriptError>
    {
    }
}
