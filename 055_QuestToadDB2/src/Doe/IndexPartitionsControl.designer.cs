using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Db;
using Quest.Toad.Grid;
using Quest.Toad.Util;
using Quest.Toad.Controls;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.DB;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Quest.Toad.Doe.Components;

namespace Quest.Toad.DB2.Doe
{
    partial class IndexPartitionsControl
    {
        private IConnection connection;
        private DataColumn Descending;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private ObjectType objType;
        private DataSet dsPartitions;
        public DataTable Partitions;
        private DataColumn IDColumn;
        private DataColumn PartitionColumn;
        private DataColumn ValuesColumn;
        private DataColumn Catalog;
        private DataColumn StorageGroupColumn;
        private DataColumn FreePageColumn;
        private DataColumn PctfreeColumn;
        private DataColumn CacheColumn;
        private DataColumn EraseColumn;
        public DataTable Columns;
        private DataColumn ColumnsID;
        private DataColumn Partition;
        private DataColumn Column;
        private DataColumn Value;
        public Panel panelProperties;
        public GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colID1;
        private DevExpress.XtraGrid.Columns.GridColumn colPartition1;
        private DevExpress.XtraGrid.Columns.GridColumn colColumn;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
        private DevExpress.XtraGrid.Columns.GridColumn colOrder1;
        public GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colPartition;
        private DevExpress.XtraGrid.Columns.GridColumn colValues;
        private DevExpress.XtraGrid.Columns.GridColumn colCatalog;
        private DevExpress.XtraGrid.Columns.GridColumn colStorageGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colFreePage;
        private DevExpress.XtraGrid.Columns.GridColumn colPctfree;
        private DevExpress.XtraGrid.Columns.GridColumn colCache;
        private DevExpress.XtraGrid.Columns.GridColumn colErase;
        private GroupControl gbStorage;
        private CheckEdit rbStorageGroup;
        private CheckEdit rbVolumeCatalog;
        private GroupControl gbStorageAllocation;
        private CheckEdit cbEraseOnDrop;
        private ToadSpinEdit SecondarySpace;
        private ToadSpinEdit numPrimarySpace;
        private System.Windows.Forms.Label lblSecondarySpaceAllocation;
        private System.Windows.Forms.Label lblPrimaryQuantity;
        private DevExpress.XtraGrid.Columns.GridColumn colPrimarySpace;
        private DevExpress.XtraGrid.Columns.GridColumn colSecondarySpace;
        private GroupControl gbStorageManagement;
        private ToadSpinEdit numFreePage;
        private ToadSpinEdit numPctFree;
        private System.Windows.Forms.Label lblMinUsedSpace;
        private System.Windows.Forms.Label lblFreeSpace;
        private GroupControl gpBufferpoolCache;
        private ComboBoxEdit cbGroupBufferpoolCache;
        private System.Windows.Forms.Label lblGroupBufferpoolCache;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn colUseStorageGroup;
        private DevExpress.XtraGrid.Columns.GridColumn colUseCatalog;
        private TrlComboBoxEdit trlcbStorageGroups;
        private TrlComboBoxEdit trlcbVolumeCatalog;
        private DevExpress.XtraGrid.Columns.GridColumn colHashSpace;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditHashSpace;
        private DataColumn dataColumnHashSpace;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            gridView1.RowUpdated -= gridView1_RowUpdated;
            rbStorageGroup.CheckedChanged -= rbVolumeCatalog_CheckedChanged;
            rbVolumeCatalog.CheckedChanged -= rbVolumeCatalog_CheckedChanged;

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(IndexPartitionsControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            colID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            colPartition1 = new DevExpress.XtraGrid.Columns.GridColumn();
            colColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            colOrder1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.dsPartitions = new System.Data.DataSet();
            this.Partitions = new System.Data.DataTable();
            this.IDColumn = new System.Data.DataColumn();
            this.PartitionColumn = new System.Data.DataColumn();
            this.ValuesColumn = new System.Data.DataColumn();
            this.Catalog = new System.Data.DataColumn();
            this.StorageGroupColumn = new System.Data.DataColumn();
            this.FreePageColumn = new System.Data.DataColumn();
            this.PctfreeColumn = new System.Data.DataColumn();
            this.CacheColumn = new System.Data.DataColumn();
            this.EraseColumn = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumnHashSpace = new System.Data.DataColumn();
            this.Columns = new System.Data.DataTable();
            this.ColumnsID = new System.Data.DataColumn();
            this.Partition = new System.Data.DataColumn();
            this.Column = new System.Data.DataColumn();
            this.Value = new System.Data.DataColumn();
            this.Descending = new System.Data.DataColumn();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPartition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValues = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHashSpace = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditHashSpace = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colCatalog = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStorageGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFreePage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPctfree = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCache = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colErase = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimarySpace = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSecondarySpace = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUseStorageGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUseCatalog = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelProperties = new System.Windows.Forms.Panel();
            this.gpBufferpoolCache = new DevExpress.XtraEditors.GroupControl();
            this.cbGroupBufferpoolCache = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblGroupBufferpoolCache = new System.Windows.Forms.Label();
            this.gbStorageManagement = new DevExpress.XtraEditors.GroupControl();
            this.numFreePage = new Quest.Toad.Controls.ToadSpinEdit();
            this.numPctFree = new Quest.Toad.Controls.ToadSpinEdit();
            this.lblMinUsedSpace = new System.Windows.Forms.Label();
            this.lblFreeSpace = new System.Windows.Forms.Label();
            this.gbStorage = new DevExpress.XtraEditors.GroupControl();
            this.trlcbVolumeCatalog = new Quest.Toad.Doe.Components.TrlComboBoxEdit();
            this.trlcbStorageGroups = new Quest.Toad.Doe.Components.TrlComboBoxEdit();
            this.rbStorageGroup = new DevExpress.XtraEditors.CheckEdit();
            this.rbVolumeCatalog = new DevExpress.XtraEditors.CheckEdit();
            this.gbStorageAllocation = new DevExpress.XtraEditors.GroupControl();
            this.cbEraseOnDrop = new DevExpress.XtraEditors.CheckEdit();
            this.SecondarySpace = new Quest.Toad.Controls.ToadSpinEdit();
            this.numPrimarySpace = new Quest.Toad.Controls.ToadSpinEdit();
            this.lblSecondarySpaceAllocation = new System.Windows.Forms.Label();
            this.lblPrimaryQuantity = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPartitions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Partitions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Columns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditHashSpace)).BeginInit();
            this.panelProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpBufferpoolCache)).BeginInit();
            this.gpBufferpoolCache.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupBufferpoolCache.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbStorageManagement)).BeginInit();
            this.gbStorageManagement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFreePage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPctFree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbStorage)).BeginInit();
            this.gbStorage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbVolumeCatalog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbStorageGroups.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbStorageGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbVolumeCatalog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbStorageAllocation)).BeginInit();
            this.gbStorageAllocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbEraseOnDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecondarySpace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPrimarySpace.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            colID1,
            colPartition1,
            colColumn,
            colValue,
            colOrder1});
            this.gridView1.GridControl = this.gridControl;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gridView1.OptionsDetail.EnableDetailToolTip = true;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(this.gridView1, "gridView1");
            // 
            // colID1
            // 
            this.colID1.AppearanceCell.BackColor = ((System.Drawing.Color)(resources.GetObject("colID1.AppearanceCell.BackColor")));
            this.colID1.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.colID1, "colID1");
            this.colID1.FieldName = "ID";
            this.colID1.Name = "colID1";
            this.colID1.OptionsColumn.AllowEdit = false;
            this.colID1.OptionsColumn.AllowFocus = false;
            // 
            // colPartition1
            // 
            this.colPartition1.AppearanceCell.BackColor = ((System.Drawing.Color)(resources.GetObject("colPartition1.AppearanceCell.BackColor")));
            this.colPartition1.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.colPartition1, "colPartition1");
            this.colPartition1.FieldName = "Partition";
            this.colPartition1.Name = "colPartition1";
            this.colPartition1.OptionsColumn.AllowEdit = false;
            this.colPartition1.OptionsColumn.AllowFocus = false;
            // 
            // colColumn
            // 
            this.colColumn.AppearanceCell.BackColor = ((System.Drawing.Color)(resources.GetObject("colColumn.AppearanceCell.BackColor")));
            this.colColumn.AppearanceCell.Options.UseBackColor = true;
            resources.ApplyResources(this.colColumn, "colColumn");
            this.colColumn.FieldName = "Column";
            this.colColumn.Name = "colColumn";
            this.colColumn.OptionsColumn.AllowEdit = false;
            this.colColumn.OptionsColumn.AllowFocus = false;
            // 
            // colValue
            // 
            resources.ApplyResources(this.colValue, "colValue");
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            // 
            // colOrder1
            // 
            resources.ApplyResources(this.colOrder1, "colOrder1");
            this.colOrder1.FieldName = "Order";
            this.colOrder1.Name = "colOrder1";
            this.colOrder1.OptionsColumn.AllowEdit = false;
            // 
            // gridControl
            // 
            resources.ApplyResources(this.gridControl, "gridControl");
            this.gridControl.DataSource = this.dsPartitions;
            this.helpTopicProvider.SetHelpFile(this.gridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl, "");
            gridLevelNode1.LevelTemplate = this.gridView1;
            gridLevelNode1.RelationName = "Partitions_Columns_FK";
            this.gridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEditHashSpace});
            this.gridControl.ShowOnlyPredefinedDetails = true;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView,
            this.gridView1});
            // 
            // dsPartitions
            // 
            this.dsPartitions.DataSetName = "NewDataSet";
            this.dsPartitions.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsPartitions.Relations.AddRange(new System.Data.DataRelation[] {
            new System.Data.DataRelation("Partitions_Columns_FK", "Partitions", "Columns", new string[] {
                        "Partition"}, new string[] {
                        "Partition"}, false)});
            this.dsPartitions.Tables.AddRange(new System.Data.DataTable[] {
            this.Partitions,
            this.Columns});
            // 
            // Partitions
            // 
            this.Partitions.Columns.AddRange(new System.Data.DataColumn[] {
            this.IDColumn,
            this.PartitionColumn,
            this.ValuesColumn,
            this.Catalog,
            this.StorageGroupColumn,
            this.FreePageColumn,
            this.PctfreeColumn,
            this.CacheColumn,
            this.EraseColumn,
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumnHashSpace});
            this.Partitions.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint2", new string[] {
                        "Partition"}, false),
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "ID"}, true)});
            this.Partitions.PrimaryKey = new System.Data.DataColumn[] {
        this.IDColumn};
            this.Partitions.TableName = "Partitions";
            // 
            // IDColumn
            // 
            this.IDColumn.AllowDBNull = false;
            this.IDColumn.AutoIncrement = true;
            this.IDColumn.AutoIncrementSeed = 1L;
            this.IDColumn.Caption = "";
            this.IDColumn.ColumnName = "ID";
            this.IDColumn.DataType = typeof(int);
            // 
            // PartitionColumn
            // 
            this.PartitionColumn.AllowDBNull = false;
            this.PartitionColumn.Caption = "Partition";
            this.PartitionColumn.ColumnName = "Partition";
            this.PartitionColumn.DefaultValue = "";
            // 
            // ValuesColumn
            // 
            this.ValuesColumn.AllowDBNull = false;
            this.ValuesColumn.Caption = "Values";
            this.ValuesColumn.ColumnName = "Values";
            this.ValuesColumn.DefaultValue = "";
            // 
            // Catalog
            // 
            this.Catalog.Caption = "catalog";
            this.Catalog.ColumnName = "Catalog";
            // 
            // StorageGroupColumn
            // 
            this.StorageGroupColumn.Caption = "Storage group";
            this.StorageGroupColumn.ColumnName = "StorageGroup";
            // 
            // FreePageColumn
            // 
            this.FreePageColumn.Caption = "Free Page";
            this.FreePageColumn.ColumnName = "FreePage";
            // 
            // PctfreeColumn
            // 
            this.PctfreeColumn.Caption = "Pctfree";
            this.PctfreeColumn.ColumnName = "Pctfree";
            // 
            // CacheColumn
            // 
            this.CacheColumn.Caption = "Cache";
            this.CacheColumn.ColumnName = "Cache";
            // 
            // EraseColumn
            // 
            this.EraseColumn.Caption = "Erase";
            this.EraseColumn.ColumnName = "Erase";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Primary Space";
            this.dataColumn1.ColumnName = "PrimarySpace";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Secondary Space";
            this.dataColumn2.ColumnName = "SecondarySpace";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "UseStorageGroup";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "UseCatalog";
            // 
            // dataColumnHashSpace
            // 
            this.dataColumnHashSpace.ColumnName = "HashSpace";
            // 
            // Columns
            // 
            this.Columns.Columns.AddRange(new System.Data.DataColumn[] {
            this.ColumnsID,
            this.Partition,
            this.Column,
            this.Value,
            this.Descending});
            this.Columns.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "ID"}, true),
            new System.Data.ForeignKeyConstraint("Partitions_Columns_FK", "Partitions", new string[] {
                        "Partition"}, new string[] {
                        "Partition"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.Columns.PrimaryKey = new System.Data.DataColumn[] {
        this.ColumnsID};
            this.Columns.TableName = "Columns";
            // 
            // ColumnsID
            // 
            this.ColumnsID.AllowDBNull = false;
            this.ColumnsID.AutoIncrement = true;
            this.ColumnsID.ColumnName = "ID";
            this.ColumnsID.DataType = typeof(int);
            // 
            // Partition
            // 
            this.Partition.Caption = "Partition";
            this.Partition.ColumnName = "Partition";
            // 
            // Column
            // 
            this.Column.Caption = "Column";
            this.Column.ColumnName = "Column";
            // 
            // Value
            // 
            this.Value.Caption = "Value";
            this.Value.ColumnName = "Value";
            // 
            // Descending
            // 
            this.Descending.ColumnName = "Order";
            this.Descending.DefaultValue = "False";
            // 
            // gridView
            // 
            this.gridView.Appearance.ColumnFilterButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButton.BackColor")));
            this.gridView.Appearance.ColumnFilterButton.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButton.BackColor2")));
            this.gridView.Appearance.ColumnFilterButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButton.BorderColor")));
            this.gridView.Appearance.ColumnFilterButton.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.ColumnFilterButton.Font")));
            this.gridView.Appearance.ColumnFilterButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButton.ForeColor")));
            this.gridView.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gridView.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gridView.Appearance.ColumnFilterButton.Options.UseFont = true;
            this.gridView.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.ColumnFilterButtonActive.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButtonActive.BackColor")));
            this.gridView.Appearance.ColumnFilterButtonActive.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButtonActive.BackColor2")));
            this.gridView.Appearance.ColumnFilterButtonActive.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.ColumnFilterButtonActive.BorderColor")));
            this.gridView.Appearance.ColumnFilterButtonActive.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.ColumnFilterButtonActive.Font")));
            this.gridView.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gridView.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gridView.Appearance.ColumnFilterButtonActive.Options.UseFont = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.DetailTip.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.DetailTip.BackColor")));
            this.gridView.Appearance.DetailTip.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.DetailTip.Font")));
            this.gridView.Appearance.DetailTip.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.DetailTip.ForeColor")));
            this.gridView.Appearance.DetailTip.Options.UseBackColor = true;
            this.gridView.Appearance.DetailTip.Options.UseFont = true;
            this.gridView.Appearance.DetailTip.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Empty.BackColor")));
            this.gridView.Appearance.Empty.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.Empty.Font")));
            this.gridView.Appearance.Empty.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Empty.ForeColor")));
            this.gridView.Appearance.Empty.Options.UseBackColor = true;
            this.gridView.Appearance.Empty.Options.UseFont = true;
            this.gridView.Appearance.Empty.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.EvenRow.BackColor")));
            this.gridView.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.EvenRow.BackColor2")));
            this.gridView.Appearance.EvenRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.EvenRow.Font")));
            this.gridView.Appearance.EvenRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.EvenRow.ForeColor")));
            this.gridView.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridView.Appearance.EvenRow.GradientMode")));
            this.gridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridView.Appearance.EvenRow.Options.UseFont = true;
            this.gridView.Appearance.EvenRow.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.FilterCloseButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterCloseButton.BackColor")));
            this.gridView.Appearance.FilterCloseButton.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterCloseButton.BackColor2")));
            this.gridView.Appearance.FilterCloseButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterCloseButton.BorderColor")));
            this.gridView.Appearance.FilterCloseButton.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FilterCloseButton.Font")));
            this.gridView.Appearance.FilterCloseButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterCloseButton.ForeColor")));
            this.gridView.Appearance.FilterCloseButton.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridView.Appearance.FilterCloseButton.GradientMode")));
            this.gridView.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gridView.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gridView.Appearance.FilterCloseButton.Options.UseFont = true;
            this.gridView.Appearance.FilterCloseButton.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.FilterPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterPanel.BackColor")));
            this.gridView.Appearance.FilterPanel.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterPanel.BackColor2")));
            this.gridView.Appearance.FilterPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FilterPanel.Font")));
            this.gridView.Appearance.FilterPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FilterPanel.ForeColor")));
            this.gridView.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gridView.Appearance.FilterPanel.Options.UseFont = true;
            this.gridView.Appearance.FilterPanel.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.FixedLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FixedLine.BackColor")));
            this.gridView.Appearance.FixedLine.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FixedLine.Font")));
            this.gridView.Appearance.FixedLine.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FixedLine.ForeColor")));
            this.gridView.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridView.Appearance.FixedLine.Options.UseFont = true;
            this.gridView.Appearance.FixedLine.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FocusedCell.BackColor")));
            this.gridView.Appearance.FocusedCell.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FocusedCell.Font")));
            this.gridView.Appearance.FocusedCell.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FocusedCell.ForeColor")));
            this.gridView.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView.Appearance.FocusedCell.Options.UseFont = true;
            this.gridView.Appearance.FocusedCell.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FocusedRow.BackColor")));
            this.gridView.Appearance.FocusedRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FocusedRow.BackColor2")));
            this.gridView.Appearance.FocusedRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FocusedRow.Font")));
            this.gridView.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FocusedRow.ForeColor")));
            this.gridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView.Appearance.FocusedRow.Options.UseFont = true;
            this.gridView.Appearance.FocusedRow.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.FooterPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FooterPanel.BackColor")));
            this.gridView.Appearance.FooterPanel.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FooterPanel.BorderColor")));
            this.gridView.Appearance.FooterPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.FooterPanel.Font")));
            this.gridView.Appearance.FooterPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.FooterPanel.ForeColor")));
            this.gridView.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridView.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gridView.Appearance.FooterPanel.Options.UseFont = true;
            this.gridView.Appearance.FooterPanel.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.GroupButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupButton.BackColor")));
            this.gridView.Appearance.GroupButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupButton.BorderColor")));
            this.gridView.Appearance.GroupButton.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.GroupButton.Font")));
            this.gridView.Appearance.GroupButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupButton.ForeColor")));
            this.gridView.Appearance.GroupButton.Options.UseBackColor = true;
            this.gridView.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gridView.Appearance.GroupButton.Options.UseFont = true;
            this.gridView.Appearance.GroupButton.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.GroupFooter.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupFooter.BackColor")));
            this.gridView.Appearance.GroupFooter.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupFooter.BorderColor")));
            this.gridView.Appearance.GroupFooter.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.GroupFooter.Font")));
            this.gridView.Appearance.GroupFooter.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupFooter.ForeColor")));
            this.gridView.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gridView.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gridView.Appearance.GroupFooter.Options.UseFont = true;
            this.gridView.Appearance.GroupFooter.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.GroupPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupPanel.BackColor")));
            this.gridView.Appearance.GroupPanel.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupPanel.BackColor2")));
            this.gridView.Appearance.GroupPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.GroupPanel.Font")));
            this.gridView.Appearance.GroupPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupPanel.ForeColor")));
            this.gridView.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridView.Appearance.GroupPanel.Options.UseFont = true;
            this.gridView.Appearance.GroupPanel.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.GroupRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupRow.BackColor")));
            this.gridView.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.GroupRow.Font")));
            this.gridView.Appearance.GroupRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.GroupRow.ForeColor")));
            this.gridView.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridView.Appearance.GroupRow.Options.UseFont = true;
            this.gridView.Appearance.GroupRow.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.HeaderPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HeaderPanel.BackColor")));
            this.gridView.Appearance.HeaderPanel.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HeaderPanel.BorderColor")));
            this.gridView.Appearance.HeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.HeaderPanel.Font")));
            this.gridView.Appearance.HeaderPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HeaderPanel.ForeColor")));
            this.gridView.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridView.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridView.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridView.Appearance.HeaderPanel.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HideSelectionRow.BackColor")));
            this.gridView.Appearance.HideSelectionRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.HideSelectionRow.Font")));
            this.gridView.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HideSelectionRow.ForeColor")));
            this.gridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridView.Appearance.HideSelectionRow.Options.UseFont = true;
            this.gridView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.HorzLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HorzLine.BackColor")));
            this.gridView.Appearance.HorzLine.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.HorzLine.Font")));
            this.gridView.Appearance.HorzLine.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.HorzLine.ForeColor")));
            this.gridView.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridView.Appearance.HorzLine.Options.UseFont = true;
            this.gridView.Appearance.HorzLine.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.OddRow.BackColor")));
            this.gridView.Appearance.OddRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.OddRow.BackColor2")));
            this.gridView.Appearance.OddRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.OddRow.Font")));
            this.gridView.Appearance.OddRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.OddRow.ForeColor")));
            this.gridView.Appearance.OddRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridView.Appearance.OddRow.GradientMode")));
            this.gridView.Appearance.OddRow.Options.UseBackColor = true;
            this.gridView.Appearance.OddRow.Options.UseFont = true;
            this.gridView.Appearance.OddRow.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.Preview.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Preview.BackColor")));
            this.gridView.Appearance.Preview.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Preview.BackColor2")));
            this.gridView.Appearance.Preview.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.Preview.Font")));
            this.gridView.Appearance.Preview.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Preview.ForeColor")));
            this.gridView.Appearance.Preview.Options.UseBackColor = true;
            this.gridView.Appearance.Preview.Options.UseFont = true;
            this.gridView.Appearance.Preview.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.Row.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Row.BackColor")));
            this.gridView.Appearance.Row.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.Row.Font")));
            this.gridView.Appearance.Row.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Row.ForeColor")));
            this.gridView.Appearance.Row.Options.UseBackColor = true;
            this.gridView.Appearance.Row.Options.UseFont = true;
            this.gridView.Appearance.Row.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.RowSeparator.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.RowSeparator.BackColor")));
            this.gridView.Appearance.RowSeparator.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.RowSeparator.BackColor2")));
            this.gridView.Appearance.RowSeparator.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.RowSeparator.Font")));
            this.gridView.Appearance.RowSeparator.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.RowSeparator.ForeColor")));
            this.gridView.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridView.Appearance.RowSeparator.Options.UseFont = true;
            this.gridView.Appearance.RowSeparator.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.SelectedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.SelectedRow.BackColor")));
            this.gridView.Appearance.SelectedRow.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.SelectedRow.Font")));
            this.gridView.Appearance.SelectedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.SelectedRow.ForeColor")));
            this.gridView.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridView.Appearance.SelectedRow.Options.UseFont = true;
            this.gridView.Appearance.SelectedRow.Options.UseForeColor = true;
            // 
            // gridView
            // 
            this.gridView.Appearance.VertLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.VertLine.BackColor")));
            this.gridView.Appearance.VertLine.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.VertLine.Font")));
            this.gridView.Appearance.VertLine.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.VertLine.ForeColor")));
            this.gridView.Appearance.VertLine.Options.UseBackColor = true;
            this.gridView.Appearance.VertLine.Options.UseFont = true;
            this.gridView.Appearance.VertLine.Options.UseForeColor = true;
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID,
            this.colPartition,
            this.colValues,
            this.colHashSpace,
            this.colCatalog,
            this.colStorageGroup,
            this.colFreePage,
            this.colPctfree,
            this.colCache,
            this.colErase,
            this.colPrimarySpace,
            this.colSecondarySpace,
            this.colUseStorageGroup,
            this.colUseCatalog});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsCustomization.AllowRowSizing = true;
            this.gridView.OptionsDetail.ShowDetailTabs = false;
            this.gridView.OptionsView.ColumnAutoWidth = false;
            this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridView.OptionsView.ShowGroupPanel = false;
            // 
            // colID
            // 
            resources.ApplyResources(this.colID, "colID");
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            // 
            // colPartition
            // 
            resources.ApplyResources(this.colPartition, "colPartition");
            this.colPartition.FieldName = "Partition";
            this.colPartition.Name = "colPartition";
            this.colPartition.OptionsColumn.AllowEdit = false;
            // 
            // colValues
            // 
            resources.ApplyResources(this.colValues, "colValues");
            this.colValues.FieldName = "Values";
            this.colValues.Name = "colValues";
            this.colValues.OptionsColumn.AllowEdit = false;
            // 
            // colHashSpace
            // 
            resources.ApplyResources(this.colHashSpace, "colHashSpace");
            this.colHashSpace.ColumnEdit = this.repositoryItemTextEditHashSpace;
            this.colHashSpace.FieldName = "HashSpace";
            this.colHashSpace.Name = "colHashSpace";
            // 
            // repositoryItemTextEditHashSpace
            // 
            resources.ApplyResources(this.repositoryItemTextEditHashSpace, "repositoryItemTextEditHashSpace");
            this.repositoryItemTextEditHashSpace.Mask.EditMask = resources.GetString("repositoryItemTextEditHashSpace.Mask.EditMask");
            this.repositoryItemTextEditHashSpace.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEditHashSpace.Mask.MaskType")));
            this.repositoryItemTextEditHashSpace.Name = "repositoryItemTextEditHashSpace";
            // 
            // colCatalog
            // 
            resources.ApplyResources(this.colCatalog, "colCatalog");
            this.colCatalog.FieldName = "Catalog";
            this.colCatalog.Name = "colCatalog";
            this.colCatalog.OptionsColumn.AllowEdit = false;
            // 
            // colStorageGroup
            // 
            resources.ApplyResources(this.colStorageGroup, "colStorageGroup");
            this.colStorageGroup.FieldName = "StorageGroup";
            this.colStorageGroup.Name = "colStorageGroup";
            this.colStorageGroup.OptionsColumn.AllowEdit = false;
            // 
            // colFreePage
            // 
            resources.ApplyResources(this.colFreePage, "colFreePage");
            this.colFreePage.FieldName = "FreePage";
            this.colFreePage.Name = "colFreePage";
            this.colFreePage.OptionsColumn.AllowEdit = false;
            // 
            // colPctfree
            // 
            resources.ApplyResources(this.colPctfree, "colPctfree");
            this.colPctfree.FieldName = "Pctfree";
            this.colPctfree.Name = "colPctfree";
            this.colPctfree.OptionsColumn.AllowEdit = false;
            // 
            // colCache
            // 
            resources.ApplyResources(this.colCache, "colCache");
            this.colCache.FieldName = "Cache";
            this.colCache.Name = "colCache";
            this.colCache.OptionsColumn.AllowEdit = false;
            // 
            // colErase
            // 
            resources.ApplyResources(this.colErase, "colErase");
            this.colErase.FieldName = "Erase";
            this.colErase.Name = "colErase";
            this.colErase.OptionsColumn.AllowEdit = false;
            // 
            // colPrimarySpace
            // 
            resources.ApplyResources(this.colPrimarySpace, "colPrimarySpace");
            this.colPrimarySpace.FieldName = "PrimarySpace";
            this.colPrimarySpace.Name = "colPrimarySpace";
            // 
            // colSecondarySpace
            // 
            resources.ApplyResources(this.colSecondarySpace, "colSecondarySpace");
            this.colSecondarySpace.FieldName = "SecondarySpace";
            this.colSecondarySpace.Name = "colSecondarySpace";
            // 
            // colUseStorageGroup
            // 
            resources.ApplyResources(this.colUseStorageGroup, "colUseStorageGroup");
            this.colUseStorageGroup.Name = "colUseStorageGroup";
            // 
            // colUseCatalog
            // 
            resources.ApplyResources(this.colUseCatalog, "colUseCatalog");
            this.colUseCatalog.FieldName = "UseCatalog";
            this.colUseCatalog.Name = "colUseCatalog";
            // 
            // panelProperties
            // 
            this.panelProperties.Controls.Add(this.gpBufferpoolCache);
            this.panelProperties.Controls.Add(this.gbStorageManagement);
            this.panelProperties.Controls.Add(this.gbStorage);
            resources.ApplyResources(this.panelProperties, "panelProperties");
            this.helpTopicProvider.SetHelpFile(this.panelProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.panelProperties, "");
            this.panelProperties.Name = "panelProperties";
            // 
            // gpBufferpoolCache
            // 
            resources.ApplyResources(this.gpBufferpoolCache, "gpBufferpoolCache");
            this.gpBufferpoolCache.Controls.Add(this.cbGroupBufferpoolCache);
            this.gpBufferpoolCache.Controls.Add(this.lblGroupBufferpoolCache);
            this.helpTopicProvider.SetHelpFile(this.gpBufferpoolCache, "");
            this.helpTopicProvider.SetHelpTopic(this.gpBufferpoolCache, "");
            this.gpBufferpoolCache.Name = "gpBufferpoolCache";
            // 
            // cbGroupBufferpoolCache
            // 
            this.cbGroupBufferpoolCache.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsPartitions, "Partitions.Cache", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbGroupBufferpoolCache.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dsPartitions, "Partitions.Cache", true));
            this.helpTopicProvider.SetHelpFile(this.cbGroupBufferpoolCache, "");
            this.helpTopicProvider.SetHelpTopic(this.cbGroupBufferpoolCache, "");
            resources.ApplyResources(this.cbGroupBufferpoolCache, "cbGroupBufferpoolCache");
            this.cbGroupBufferpoolCache.Name = "cbGroupBufferpoolCache";
            this.cbGroupBufferpoolCache.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbGroupBufferpoolCache.Properties.Buttons"))))}
            );
            this.cbGroupBufferpoolCache.Properties.Items.AddRange(new object[] {
            resources.GetString("cbGroupBufferpoolCache.Properties.Items"),
            resources.GetString("cbGroupBufferpoolCache.Properties.Items1"),
            resources.GetString("cbGroupBufferpoolCache.Properties.Items2")});
            this.cbGroupBufferpoolCache.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblGroupBufferpoolCache
            // 
            resources.ApplyResources(this.lblGroupBufferpoolCache, "lblGroupBufferpoolCache");
            this.helpTopicProvider.SetHelpFile(this.lblGroupBufferpoolCache, "");
            this.helpTopicProvider.SetHelpTopic(this.lblGroupBufferpoolCache, "");
            this.lblGroupBufferpoolCache.Name = "lblGroupBufferpoolCache";
            // 
            // gbStorageManagement
            // 
            resources.ApplyResources(this.gbStorageManagement, "gbStorageManagement");
            this.gbStorageManagement.Controls.Add(this.numFreePage);
            this.gbStorageManagement.Controls.Add(this.numPctFree);
            this.gbStorageManagement.Controls.Add(this.lblMinUsedSpace);
            this.gbStorageManagement.Controls.Add(this.lblFreeSpace);
            this.helpTopicProvider.SetHelpFile(this.gbStorageManagement, "");
            this.helpTopicProvider.SetHelpTopic(this.gbStorageManagement, "");
            this.gbStorageManagement.Name = "gbStorageManagement";
            // 
            // numFreePage
            // 
            this.numFreePage.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsPartitions, "Partitions.FreePage", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.numFreePage, "numFreePage");
            this.helpTopicProvider.SetHelpFile(this.numFreePage, "");
            this.helpTopicProvider.SetHelpTopic(this.numFreePage, "");
            this.numFreePage.Name = "numFreePage";
            this.numFreePage.Properties.Appearance.Options.UseTextOptions = true;
            this.numFreePage.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.numFreePage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numFreePage.Properties.IsFloatValue = false;
            this.numFreePage.Properties.Mask.EditMask = resources.GetString("numFreePage.Properties.Mask.EditMask");
            this.numFreePage.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("numFreePage.Properties.Mask.MaskType")));
            this.numFreePage.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // numPctFree
            // 
            this.numPctFree.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsPartitions, "Partitions.Pctfree", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.numPctFree, "numPctFree");
            this.helpTopicProvider.SetHelpFile(this.numPctFree, "");
            this.helpTopicProvider.SetHelpTopic(this.numPctFree, "");
            this.numPctFree.Name = "numPctFree";
            this.numPctFree.Properties.Appearance.Options.UseTextOptions = true;
            this.numPctFree.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.numPctFree.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numPctFree.Properties.IsFloatValue = false;
            this.numPctFree.Properties.Mask.EditMask = resources.GetString("numPctFree.Properties.Mask.EditMask");
            this.numPctFree.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("numPctFree.Properties.Mask.MaskType")));
            this.numPctFree.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // lblMinUsedSpace
            // 
            this.helpTopicProvider.SetHelpFile(this.lblMinUsedSpace, "");
            this.helpTopicProvider.SetHelpTopic(this.lblMinUsedSpace, "");
            resources.ApplyResources(this.lblMinUsedSpace, "lblMinUsedSpace");
            this.lblMinUsedSpace.Name = "lblMinUsedSpace";
            // 
            // lblFreeSpace
            // 
            this.helpTopicProvider.SetHelpFile(this.lblFreeSpace, "");
            this.helpTopicProvider.SetHelpTopic(this.lblFreeSpace, "");
            resources.ApplyResources(this.lblFreeSpace, "lblFreeSpace");
            this.lblFreeSpace.Name = "lblFreeSpace";
            // 
            // gbStorage
            // 
            this.gbStorage.Controls.Add(this.trlcbVolumeCatalog);
            this.gbStorage.Controls.Add(this.trlcbStorageGroups);
            this.gbStorage.Controls.Add(this.rbStorageGroup);
            this.gbStorage.Controls.Add(this.rbVolumeCatalog);
            this.gbStorage.Controls.Add(this.gbStorageAllocation);
            this.helpTopicProvider.SetHelpFile(this.gbStorage, "");
            this.helpTopicProvider.SetHelpTopic(this.gbStorage, "");
            resources.ApplyResources(this.gbStorage, "gbStorage");
            this.gbStorage.Name = "gbStorage";
            // 
            // trlcbVolumeCatalog
            // 
            this.trlcbVolumeCatalog.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsPartitions, "Partitions.Catalog", true));
            this.trlcbVolumeCatalog.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dsPartitions, "Partitions.Catalog", true));
            this.trlcbVolumeCatalog.DisplayType = Quest.Toad.GlobalizedProperties.TrlDisplayType.ValueAndDescription;
            this.helpTopicProvider.SetHelpFile(this.trlcbVolumeCatalog, "");
            this.helpTopicProvider.SetHelpTopic(this.trlcbVolumeCatalog, "");
            this.trlcbVolumeCatalog.IsPreExistedSelect = false;
            this.trlcbVolumeCatalog.LocalFilterinfo = null;
            resources.ApplyResources(this.trlcbVolumeCatalog, "trlcbVolumeCatalog");
            this.trlcbVolumeCatalog.Name = "trlcbVolumeCatalog";
            this.trlcbVolumeCatalog.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trlcbVolumeCatalog.Properties.Buttons"))))}
            );
            this.trlcbVolumeCatalog.ShowRestrict = true;
            // 
            // trlcbStorageGroups
            // 
            this.trlcbStorageGroups.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsPartitions, "Partitions.StorageGroup", true));
            this.trlcbStorageGroups.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dsPartitions, "Partitions.StorageGroup", true));
            this.trlcbStorageGroups.DisplayType = Quest.Toad.GlobalizedProperties.TrlDisplayType.ValueAndDescription;
            this.helpTopicProvider.SetHelpFile(this.trlcbStorageGroups, "");
            this.helpTopicProvider.SetHelpTopic(this.trlcbStorageGroups, "");
            this.trlcbStorageGroups.IsPreExistedSelect = false;
            this.trlcbStorageGroups.LocalFilterinfo = null;
            resources.ApplyResources(this.trlcbStorageGroups, "trlcbStorageGroups");
            this.trlcbStorageGroups.Name = "trlcbStorageGroups";
            this.trlcbStorageGroups.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trlcbStorageGroups.Properties.Buttons"))))}
            );
            this.trlcbStorageGroups.ShowRestrict = true;
            // 
            // rbStorageGroup
            // 
            this.rbStorageGroup.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.dsPartitions, "Partitions.UseStorageGroup", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.helpTopicProvider.SetHelpFile(this.rbStorageGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.rbStorageGroup, "");
            resources.ApplyResources(this.rbStorageGroup, "rbStorageGroup");
            this.rbStorageGroup.Name = "rbStorageGroup";
            this.rbStorageGroup.Properties.Caption = resources.GetString("rbStorageGroup.Properties.Caption");
            this.rbStorageGroup.Properties.CheckStyle = ( (DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.rbStorageGroup.Properties.RadioGroupIndex = 1;
            this.rbStorageGroup.TabStop = false;
            // 
            // rbVolumeCatalog
            // 
            this.rbVolumeCatalog.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.dsPartitions, "Partitions.UseCatalog", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.rbVolumeCatalog, "rbVolumeCatalog");
            this.helpTopicProvider.SetHelpFile(this.rbVolumeCatalog, "");
            this.helpTopicProvider.SetHelpTopic(this.rbVolumeCatalog, "");
            this.rbVolumeCatalog.Name = "rbVolumeCatalog";
            this.rbVolumeCatalog.Properties.Caption = resources.GetString("rbVolumeCatalog.Properties.Caption");
            this.rbVolumeCatalog.Properties.CheckStyle = ( (DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.rbVolumeCatalog.Properties.RadioGroupIndex = 1;
            // 
            // gbStorageAllocation
            // 
            this.gbStorageAllocation.Controls.Add(this.cbEraseOnDrop);
            this.gbStorageAllocation.Controls.Add(this.SecondarySpace);
            this.gbStorageAllocation.Controls.Add(this.numPrimarySpace);
            this.gbStorageAllocation.Controls.Add(this.lblSecondarySpaceAllocation);
            this.gbStorageAllocation.Controls.Add(this.lblPrimaryQuantity);
            this.helpTopicProvider.SetHelpFile(this.gbStorageAllocation, "");
            this.helpTopicProvider.SetHelpTopic(this.gbStorageAllocation, "");
            resources.ApplyResources(this.gbStorageAllocation, "gbStorageAllocation");
            this.gbStorageAllocation.Name = "gbStorageAllocation";
            // 
            // cbEraseOnDrop
            // 
            this.cbEraseOnDrop.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.dsPartitions, "Partitions.Erase", true));
            this.helpTopicProvider.SetHelpFile(this.cbEraseOnDrop, "");
            this.helpTopicProvider.SetHelpTopic(this.cbEraseOnDrop, "");
            resources.ApplyResources(this.cbEraseOnDrop, "cbEraseOnDrop");
            this.cbEraseOnDrop.Name = "cbEraseOnDrop";
            this.cbEraseOnDrop.Properties.Caption = resources.GetString("cbEraseOnDrop.Properties.Caption");
            // 
            // SecondarySpace
            // 
            this.SecondarySpace.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsPartitions, "Partitions.SecondarySpace", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.SecondarySpace, "SecondarySpace");
            this.helpTopicProvider.SetHelpFile(this.SecondarySpace, "");
            this.helpTopicProvider.SetHelpTopic(this.SecondarySpace, "");
            this.SecondarySpace.Name = "SecondarySpace";
            this.SecondarySpace.Properties.Appearance.Options.UseTextOptions = true;
            this.SecondarySpace.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.SecondarySpace.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SecondarySpace.Properties.IsFloatValue = false;
            this.SecondarySpace.Properties.Mask.EditMask = resources.GetString("SecondarySpace.Properties.Mask.EditMask");
            this.SecondarySpace.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("SecondarySpace.Properties.Mask.MaskType")));
            this.SecondarySpace.Properties.MaxValue = new decimal(new int[] {
    4194304,
    0,
    0,
    0});
            this.SecondarySpace.Properties.MinValue = new decimal(new int[] {
    1,
    0,
    0,
    -2147483648});
            // 
            // numPrimarySpace
            // 
            this.numPrimarySpace.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsPartitions, "Partitions.PrimarySpace", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            resources.ApplyResources(this.numPrimarySpace, "numPrimarySpace");
            this.helpTopicProvider.SetHelpFile(this.numPrimarySpace, "");
            this.helpTopicProvider.SetHelpTopic(this.numPrimarySpace, "");
            this.numPrimarySpace.Name = "numPrimarySpace";
            this.numPrimarySpace.Properties.Appearance.Options.UseTextOptions = true;
            this.numPrimarySpace.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.numPrimarySpace.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numPrimarySpace.Properties.IsFloatValue = false;
            this.numPrimarySpace.Properties.Mask.EditMask = resources.GetString("numPrimarySpace.Properties.Mask.EditMask");
            this.numPrimarySpace.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("numPrimarySpace.Properties.Mask.MaskType")));
            this.numPrimarySpace.Properties.MaxValue = new decimal(new int[] {
    4194304,
    0,
    0,
    0});
            this.numPrimarySpace.Properties.MinValue = new decimal(new int[] {
    1,
    0,
    0,
    -2147483648});
            // 
            // lblSecondarySpaceAllocation
            // 
            resources.ApplyResources(this.lblSecondarySpaceAllocation, "lblSecondarySpaceAllocation");
            this.helpTopicProvider.SetHelpFile(this.lblSecondarySpaceAllocation, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSecondarySpaceAllocation, "");
            this.lblSecondarySpaceAllocation.Name = "lblSecondarySpaceAllocation";
            // 
            // lblPrimaryQuantity
            // 
            resources.ApplyResources(this.lblPrimaryQuantity, "lblPrimaryQuantity");
            this.helpTopicProvider.SetHelpFile(this.lblPrimaryQuantity, "");
            this.helpTopicProvider.SetHelpTopic(this.lblPrimaryQuantity, "");
            this.lblPrimaryQuantity.Name = "lblPrimaryQuantity";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridControl);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // IndexPartitionsControl
            // 
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelProperties);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "IndexPartitionsControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPartitions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Partitions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Columns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditHashSpace)).EndInit();
            this.panelProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpBufferpoolCache)).EndInit();
            this.gpBufferpoolCache.ResumeLayout(false);
            this.gpBufferpoolCache.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupBufferpoolCache.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbStorageManagement)).EndInit();
            this.gbStorageManagement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numFreePage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPctFree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbStorage)).EndInit();
            this.gbStorage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trlcbVolumeCatalog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbStorageGroups.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbStorageGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbVolumeCatalog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbStorageAllocation)).EndInit();
            this.gbStorageAllocation.ResumeLayout(false);
            this.gbStorageAllocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbEraseOnDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecondarySpace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPrimarySpace.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        private void RefreshPartitionValuesByColValues()
        {
            for (int i = 0; i < Partitions.Rows.Count; i++)
            {
                string values = string.Empty;
                bool first = true;
                DataRow partitionRow = Partitions.Rows[i];
                for (int j = 0; j < Columns.Rows.Count; j++)
                {
                    DataRow colRow = Columns.Rows[j];

                    string partitionFromColRow = colRow["Partition"].ToString();
                    int partitionInt = Convert.ToInt32(partitionFromColRow);

                    if (partitionInt == i + 1)
                    {
                        if (!first)
                            values += ",";
                        first = false;
                        values += colRow["Value"].ToString();
                    }
                }
                partitionRow["Values"] = values;
            }
        }

        private void ApplyOldColumnValues(Dictionary<KeyValuePair<string, string>, string> colValuesDict)
        {
            foreach (DataRow dr in Columns.Rows)
            {
                KeyValuePair<string, string> kvp = new KeyValuePair<string, string>((string)dr["Partition"], (string)dr["Column"]);

                if (colValuesDict.TryGetValue(kvp, out string valueFromDict))
                {
                    dr["Value"] = valueFromDict;
                }
            }

            RefreshPartitionValuesByColValues();
        }

        private Dictionary<KeyValuePair<string, string>, string> GetOldColumnValues()
        {
            Dictionary<KeyValuePair<string, string>, string> colValuesDict = new Dictionary<KeyValuePair<string, string>, string>();

            foreach (DataRow dr in Columns.Rows)
                colValuesDict.Add(new KeyValuePair<string, string>((string)dr["Partition"], (string)dr["Column"]), dr["Value"].ToString());

            return colValuesDict;
        }

        #endregion
    }
}
