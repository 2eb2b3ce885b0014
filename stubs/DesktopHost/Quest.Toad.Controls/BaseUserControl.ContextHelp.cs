// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls
{
    public partial class BaseUserControl
    {
        /// <summary>Shows the control's help topic; false when it has none.</summary>
        public virtual bool InvokeContextHelp() { return false; }
    }
}
