// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Grid;

namespace Quest.Toad.Dov
{
    public partial class BaseGridViewControl
    {
        /// <summary>The grid (the name viewers use for Grid).</summary>
        protected ToadGridControl grid { get { return Grid; } }
    }
}
