// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    /// <summary>A node a viewer refers to (e.g. a link followed).</summary>
    public partial class TrlEventArgs : System.EventArgs
    {
        public TrlEventArgs(ITrl trl) { Trl = trl; }
        public ITrl Trl { get; private set; }
    }
}
