// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumnSortInfoCollection
    {
        public void AddRange(GridColumnSortInfo[] infos) { foreach (GridColumnSortInfo info in infos) Add(info); }
    }
}
