// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing;
using Quest.Toad.Gui.Confirmations;

namespace Quest.Toad.Exceptions
{
    public partial class InformationException
    {
        /// <summary>A message for the user with its icon, the confirmation it belongs to and more detail.</summary>
        public InformationException(Confirmations confirmation, Icon icon, string message, string details)
            : base(string.IsNullOrEmpty(details) ? message : message + "\n\n" + details)
        {
            Confirmation = confirmation; Icon = icon;
        }
    }
}
