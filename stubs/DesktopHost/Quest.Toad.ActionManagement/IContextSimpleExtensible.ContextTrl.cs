// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.ActionManagement
{
    public partial interface IContextSimpleExtensible
    {
        /// <summary>The node the control's actions act on.</summary>
        ITrl GetContextTrl();
    }
}
