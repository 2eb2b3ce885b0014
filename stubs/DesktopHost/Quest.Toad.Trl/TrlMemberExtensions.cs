// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastData;

namespace Quest.Toad.Trl
{
    /// <summary>Members every node offers through its implementation.</summary>
    public static class TrlMemberExtensions
    {
        extension(ITrl trl)
        {
            /// <summary>The rows the node read (when it reads a table).</summary>
            public FastTable FastTable { get { return trl is BaseSqlTrl ? ((BaseSqlTrl)trl).FastTable : (trl is BaseTrl ? ((BaseTrl)trl).Data as FastTable : null); } }
        }

        extension(ITrlUpdate trl)
        {
            /// <summary>Whether the node is still reading (its data is not final yet).</summary>
            public bool Processing { get { return false; } }
        }
    }
}
