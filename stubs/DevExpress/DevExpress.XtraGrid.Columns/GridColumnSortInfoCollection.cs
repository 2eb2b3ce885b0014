// Stand-in for DevExpress XtraGrid (not served): the columns a view is sorted by, in order.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        public void ClearAndAddRange(GridColumnSortInfo[] infos)
        {
            Clear();
            foreach (GridColumnSortInfo info in infos)
                Add(info);
        }
    }
}
