// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfButtons
    {
        /// <summary>A standard set of buttons with the answer given by default.</summary>
        public ConfButtons(DialogResult defaultResult, ConfirmationButtons buttons) : this(buttons) { DefaultResult = defaultResult; }
        public DialogResult DefaultResult { get; private set; }
    }
}
