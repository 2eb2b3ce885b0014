// Stand-in for DevExpress XtraGrid (not served): what a grid view lets a derived view change.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        protected virtual bool AllowMasterDetail { get { return true; } }
        protected virtual int CheckTopRowIndex(int newTopRowIndex) { return newTopRowIndex < 0 ? 0 : newTopRowIndex; }
        protected virtual string ViewName { get { return GetType().Name; } }
            public event CustomDrawEventHandler CustomDrawEmptyForeground;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event DevExpress.Data.CustomSummaryEventHandler CustomSummaryCalculate;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowFilterEventHandler CustomRowFilter;
        public event EventHandler Click;
        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public object Images { get; set; }
        public string PreviewFieldName { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public bool IsDataRow(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }
        public string GetFocusedRowCellDisplayText(GridColumn column) { return Convert.ToString(GetRowCellValue(FocusedRowHandle, column)); }
        /// <summary>
        /// Does nothing in this stub, unlike DevExpress, which removes the row from the selection.
        /// </summary>
        public void UnselectRow(int rowHandle) { }
        public bool UpdateCurrentRow() { return true; }
        public object GetViewInfo() { return new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo(this); }
        public override void SaveLayoutToXml(string xmlFile) { base.SaveLayoutToXml(xmlFile); }
        /// <summary>
        /// Ignores the file and leaves the layout as it is, unlike DevExpress, which restores the
        /// columns and settings that SaveLayoutToXml wrote.
        /// </summary>
        public override void RestoreLayoutFromXml(string xmlFile) { }
        public BaseView ParentView { get; set; }
        public int GroupCount { get; set; }
        public object DataSource { get { return GridControl == null ? null : GridControl.DataSource; } }
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
    }
}
