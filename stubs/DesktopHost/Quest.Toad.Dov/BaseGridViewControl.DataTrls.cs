// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    public partial class BaseGridViewControl
    {
        /// <summary>The nodes whose data the grid shows (its own node by default).</summary>
        public virtual ITrl[] GetDataTrls() { return Trl == null ? new ITrl[0] : new ITrl[] { Trl }; }
    }
}
