// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing;

namespace Quest.Toad.Exceptions
{
    public partial class InformationException
    {
        /// <summary>A message with the detail text (e.g. the error that caused it) below it.</summary>
        public InformationException(Icon icon, string message, string details) : base(string.IsNullOrEmpty(details) ? message : message + "\n\n" + details) { Icon = icon; }
    }
}
