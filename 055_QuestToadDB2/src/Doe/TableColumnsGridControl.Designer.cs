using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace Quest.Toad.DB2.Doe 
{
    public sealed partial class TableColumnsGridControl 
    {
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableColumnsGridControl));
            this.dsColumns = new System.Data.DataSet();
            this.dtColumns = new System.Data.DataTable();
            this.columnOrder = new System.Data.DataColumn();
            this.sortColumn = new System.Data.DataColumn();
            this.columnName = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAscending = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNulls = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dsColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dsColumns
            //
            this.dsColumns.DataSetName = "NewDataSet";
            this.dsColumns.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsColumns.Tables.AddRange(new System.Data.DataTable[] {
            this.dtColumns});
            // 
            // dtColumns
            // 
            this.dtColumns.Columns.AddRange(new System.Data.DataColumn[] {
            this.columnOrder,
            this.sortColumn,
            this.columnName,
            this.dataColumn1,
            this.dataColumn2});
            this.dtColumns.TableName = "Columns";
            // 
            // columnOrder
            // 
            this.columnOrder.AllowDBNull = false;
            this.columnOrder.AutoIncrementSeed = ((long)(1));
            this.columnOrder.Caption = "";
            this.columnOrder.ColumnName = "Order";
            this.columnOrder.DataType = typeof(int);
            this.columnOrder.DefaultValue = ((object)(1));
            // 
            // sortColumn
            // 
            this.sortColumn.AllowDBNull = false;
            this.sortColumn.Caption = "Sort";
            this.sortColumn.ColumnName = "Sort";
            this.sortColumn.DefaultValue = "True";
            // 
            // columnName
            // 
            this.columnName.AllowDBNull = false;
            this.columnName.Caption = "Column";
            this.columnName.ColumnName = "Column";
            this.columnName.DefaultValue = "";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Datatype";
            this.dataColumn1.ColumnName = "TypeName";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Null";
            this.dataColumn2.ColumnName = "Nulls";
            // 
            // gridControl
            // 
            this.gridControl.AllowDrop = true;
            this.gridControl.DataSource = this.dtColumns;
            resources.ApplyResources(this.gridControl, "gridControl");
            this.helpTopicProvider.SetHelpFile(this.gridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl, "");
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            this.gridControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridControl_MouseUp);
            this.gridControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridControl_MouseMove);
            this.gridControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControl_MouseDown);
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOrder,
            this.colAscending,
            this.colColumn,
            this.colTypeName,
            this.colNulls});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowSort = false;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsView.ColumnAutoWidth = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colOrder, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colOrder
            // 
            this.colOrder.FieldName = "Order";
            this.colOrder.Name = "colOrder";
            this.colOrder.OptionsColumn.AllowFocus = false;
            this.colOrder.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.colOrder.OptionsColumn.AllowMove = false;
            this.colOrder.OptionsColumn.AllowSize = false;
            this.colOrder.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.colOrder.OptionsColumn.ShowInCustomizationForm = false;
            this.colOrder.OptionsFilter.AllowFilter = false;
            // 
            // colAscending
            // 
            resources.ApplyResources(this.colAscending, "colAscending");
            this.colAscending.FieldName = "Sort";
            this.colAscending.Name = "colAscending";
            this.colAscending.OptionsColumn.AllowFocus = false;
            this.colAscending.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.colAscending.OptionsColumn.AllowMove = false;
            this.colAscending.OptionsColumn.AllowSize = false;
            this.colAscending.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.colAscending.OptionsColumn.ShowInCustomizationForm = false;
            this.colAscending.OptionsFilter.AllowFilter = false;
            // 
            // colColumn
            // 
            resources.ApplyResources(this.colColumn, "colColumn");
            this.colColumn.FieldName = "Column";
            this.colColumn.Name = "colColumn";
            this.colColumn.OptionsColumn.AllowFocus = false;
            this.colColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.colColumn.OptionsColumn.AllowMove = false;
            this.colColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.colColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.colColumn.OptionsFilter.AllowFilter = false;
            // 
            // colTypeName
            // 
            resources.ApplyResources(this.colTypeName, "colTypeName");
            this.colTypeName.FieldName = "TypeName";
            this.colTypeName.Name = "colTypeName";
            this.colTypeName.OptionsColumn.AllowFocus = false;
            this.colTypeName.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.colTypeName.OptionsColumn.AllowMove = false;
            this.colTypeName.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.colTypeName.OptionsColumn.ShowInCustomizationForm = false;
            this.colTypeName.OptionsFilter.AllowFilter = false;
            // 
            // colNulls
            // 
            resources.ApplyResources(this.colNulls, "colNulls");
            this.colNulls.FieldName = "Nulls";
            this.colNulls.Name = "colNulls";
            this.colNulls.OptionsColumn.AllowFocus = false;
            this.colNulls.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this.colNulls.OptionsColumn.AllowMove = false;
            this.colNulls.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.colNulls.OptionsColumn.ShowInCustomizationForm = false;
            this.colNulls.OptionsFilter.AllowFilter = false;
            // 
            // TableColumnsGridControl
            // 
            this.Controls.Add(this.gridControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableColumnsGridControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.dsColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion

        #region Data Module
        private System.Data.DataSet dsColumns;
        private System.Data.DataTable dtColumns;
        private System.Data.DataColumn columnOrder;
        private System.Data.DataColumn sortColumn;
        private System.Data.DataColumn columnName;
        private System.Data.DataColumn dataColumn1;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Columns.GridColumn colOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colAscending;
        private DevExpress.XtraGrid.Columns.GridColumn colColumn;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colTypeName;
        private System.Data.DataColumn dataColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn colNulls;
        #endregion

    }
}
