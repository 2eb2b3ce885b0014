// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Grid;
namespace Quest.Toad.Dov
{
    public partial class BasePropertyViewControl
    {
        private ToadVerticalGridControl verticalGrid;
        /// <summary>The vertical grid a derived viewer lays its property rows out in.</summary>
        public ToadVerticalGridControl VerticalGrid
        {
            get { return verticalGrid ?? (verticalGrid = new ToadVerticalGridControl()); }
        }
    }
}
