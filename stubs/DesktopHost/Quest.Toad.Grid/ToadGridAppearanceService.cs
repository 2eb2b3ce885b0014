// Stand-in for the desktop program's grid look (Quest.Toad.Grid, not here): grids registered here follow the
// program's colours; the stand-in keeps the list.
using System.Collections.Generic;
using DevExpress.XtraGrid;

namespace Quest.Toad.Grid
{
    public static partial class ToadGridAppearanceService
    {
        private static readonly List<GridControl> s_grids = new List<GridControl>();

        public static void RegisterGridControl(GridControl grid)
        {
            if (grid != null && !s_grids.Contains(grid))
                s_grids.Add(grid);
        }
    }
}
