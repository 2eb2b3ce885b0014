// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Dov
{
    public partial class DovUserControl
    {
        /// <summary>The connection of the node shown (null when none is).</summary>
        public IConnection Connection { get { return Trl == null ? null : Trl.Connection; } }
    }
}
