// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.VirtualViews.ToadView
{
    public partial class ToadViewTrl
    {
        /// <summary>The connection the view's statement runs on (the node's own).</summary>
        public IConnection ActualConnection { get { return Connection; } }
    }
}
