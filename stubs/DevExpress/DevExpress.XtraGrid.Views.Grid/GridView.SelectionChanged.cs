// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>Raised when the selected rows change.</summary>
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;

        protected void OnSelectionChanged() { if (SelectionChanged != null) SelectionChanged(this, new DevExpress.Data.SelectionChangedEventArgs()); }
    }
}
