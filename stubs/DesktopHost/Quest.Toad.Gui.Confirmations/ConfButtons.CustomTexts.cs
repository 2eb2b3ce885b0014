// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfButtons
    {
        /// <summary>Own button texts with the one focused first.</summary>
        public ConfButtons(int defaultButton, string[] texts) : this(texts) { DefaultButton = defaultButton; }

        /// <summary>Own button texts, which of them are defaults, and the answer each gives.</summary>
        public ConfButtons(string[] texts, bool[] defaults, DialogResult[] results) : this(texts)
        {
            Results = results;
            DefaultButton = defaults == null ? 0 : System.Array.IndexOf(defaults, true);
            if (texts != null && texts.Length > 2) Buttons = ConfirmationButtons.YesNoCancel;
        }

        public int DefaultButton { get; private set; }
        public DialogResult[] Results { get; private set; }
    }
}
