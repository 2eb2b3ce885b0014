// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Trl
{
    public partial class BaseSqlTrl
    {
        /// <summary>The extra columns the user chose for this node's list (set while its query is built).</summary>
        protected List<TrlExtraColumn> extraColumns;
    }
}
