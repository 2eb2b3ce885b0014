// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfirmationForm
    {
        /// <summary>A message the user may choose not to see again (the choice is not kept here).</summary>
        public static DialogResult Show(Confirmations id, ConfirmationButtons buttons, string title, string message, string dontShowAgainText)
        {
            return Show(id, buttons, title, message);
        }
    }
}
