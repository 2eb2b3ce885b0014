// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfExtra
    {
        /// <summary>Extra content shown under the message: a control.</summary>
        public ConfExtra(Control control) { Control = control; }

        public Control Control { get; private set; }
    }
}
