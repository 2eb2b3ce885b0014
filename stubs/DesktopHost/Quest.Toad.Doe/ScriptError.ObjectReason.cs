// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Doe
{
    public partial class ScriptError
    {
        /// <summary>An error whose reason is given as an object (its text is used).</summary>
        public ScriptError(string title, object reason, Control page, Control control) : this(title, System.Convert.ToString(reason), page, control) { }
    }
}
