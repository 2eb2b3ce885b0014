// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    public partial class BaseSqlTrl
    {
        /// <summary>The kind of session the node's SQL runs on.</summary>
        public ConnectionType ConnectionType { get; set; } = ConnectionType.Trl;
    }
}
