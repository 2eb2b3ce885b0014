// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Views.Base
{
    public partial class ColumnView
    {
        private string _activeFilterString;
        public ViewFilter ActiveFilter { get { return new ViewFilter(this, DevExpress.Data.Filtering.CriteriaOperator.Parse(string.IsNullOrEmpty(ActiveFilterString) ? null : ActiveFilterString)); } }
        public System.Collections.Generic.List<ViewFilter> MRUFilters { get; } = new System.Collections.Generic.List<ViewFilter>();
        public bool ActiveFilterEnabled { get; set; } = true;
        /// <summary>The filter criteria of the view in criteria-language text.</summary>
        public string ActiveFilterString
        {
            get { return _activeFilterString ?? string.Empty; }
            set { _activeFilterString = value; }
        }
        public GridColumnCollection Columns { get { return ((DevExpress.XtraGrid.Views.Grid.GridView)this).Columns; } }
        public int RowCount { get { return ((DevExpress.XtraGrid.Views.Grid.GridView)this).RowCount; } }
        public void ApplyColumnsFilter() { RefreshData(); }
        public int GetRowHandle(int listSourceRowIndex) { return listSourceRowIndex; }
        public int GetVisibleRowHandle(int rowVisibleIndex) { return rowVisibleIndex; }
        public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }
    }
}
