// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Doe
{
    public partial class ScriptError
    {
        /// <summary>An error pointing at a page (no particular control on it).</summary>
        public ScriptError(string title, string reason, Control page) : this(title, reason, page, null) { }
    }
}
