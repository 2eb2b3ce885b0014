// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraGrid.Localization
{
    /// <summary>The captions of the grid's own menu items.</summary>
    public class GridLocalizer
    {
        public static GridLocalizer Active { get; set; } = new GridLocalizer();

        public virtual string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.MenuColumnRemoveColumn: return "Remove This Column";
                case GridStringId.MenuColumnFilterEditor: return "Filter Editor...";
                case GridStringId.MenuColumnSortAscending: return "Sort Ascending";
                case GridStringId.MenuColumnSortDescending: return "Sort Descending";
                case GridStringId.MenuColumnClearSorting: return "Clear Sorting";
                case GridStringId.MenuColumnBestFit: return "Best Fit";
                default: return id.ToString();
            }
        }
    }
}
