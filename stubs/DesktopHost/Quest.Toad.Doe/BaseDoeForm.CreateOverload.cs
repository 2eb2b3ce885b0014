// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>Opens the editor that creates an object of the node's kind.</summary>
        public static BaseDoeForm Create(object action, ITrl listTrl)
        {
            return Create(action, listTrl, null);
        }
    }
}
