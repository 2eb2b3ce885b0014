// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;
namespace Quest.Toad.Exceptions
{
    public partial class InformationException
    {
        public InformationException(MessageBoxIcon icon, string message, Exception innerException) : base(message, innerException) { }
    }
}
