// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Exceptions
{
    public partial class InformationException
    {
        /// <summary>A message shown with a standard icon.</summary>
        public InformationException(System.Windows.Forms.MessageBoxIcon icon, string message) : base(message) { }
    }
}
