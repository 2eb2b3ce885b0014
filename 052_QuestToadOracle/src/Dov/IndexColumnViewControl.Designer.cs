namespace Quest.Toad.Oracle.Dov
{
    partial class IndexColumnViewControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColPosition;
        private DevExpress.XtraGrid.Columns.GridColumn gridColLength;
        private DevExpress.XtraGrid.Columns.GridColumn gridColOrder;
        private DevExpress.XtraGrid.Columns.GridColumn gridColTableName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColOwner;
        private DevExpress.XtraGrid.Columns.GridColumn gridColDataType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColNullable;
        private DevExpress.XtraGrid.Columns.GridColumn gridColComments;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Card.CardView cardView1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraEditors.CheckEdit cheIncludeSize;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter2;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repCheckNullable;
    }
}
