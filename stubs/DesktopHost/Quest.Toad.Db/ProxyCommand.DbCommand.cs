// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.Db
{
    public partial class ProxyCommand
    {
        /// <summary>The provider's command underneath.</summary>
        public IDbCommand DbCommand { get { return Command; } }
    }
}
