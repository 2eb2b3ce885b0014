// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Gui
{
    public partial class MainForm
    {
        /// <summary>The object selected where the user invoked an action (browser node, editor object).</summary>
        public ITrl ContextTrl { get; set; }

        public ITrl GetContextTrl() { return ContextTrl; }
    }
}
