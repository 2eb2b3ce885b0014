// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsBehavior
    {
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoUpdateTotalSummary { get; set; } = true;
        public DevExpress.Data.CacheRowValuesMode CacheValuesOnRowUpdating { get; set; }
    }
}
