// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfIcon : ConfParam
    {
        public ConfIcon(Icon icon) { Icon = icon; }
        public Icon Icon { get; private set; }
    }
}
