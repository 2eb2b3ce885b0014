// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfIcon
    {
        /// <summary>The system icon of a message box kind.</summary>
        public ConfIcon(MessageBoxIcon icon) : this(ToIcon(icon)) { }

        private static Icon ToIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Hand: return SystemIcons.Hand;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Exclamation: return SystemIcons.Exclamation;
                case MessageBoxIcon.Asterisk: return SystemIcons.Asterisk;
                default: return null;
            }
        }
    }
}
