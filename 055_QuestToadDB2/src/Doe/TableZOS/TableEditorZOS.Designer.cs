using NJFLib.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using System.Drawing.Drawing2D;
namespace Quest.Toad.DB2.Doe.TableZOS {
	partial class TableEditorZOS {
        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableEditorZOS));
            this.splitContainerControlPeriods = new DevExpress.XtraEditors.SplitContainerControl();
            this.gridControlPeriods = new DevExpress.XtraGrid.GridControl();
            this.gridViewPeriods = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBeginColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEndColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.btnPeriodAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnPeriodRemove = new DevExpress.XtraEditors.SimpleButton();
            this.propertyGridPeriod = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.panelControlAvailableCols = new DevExpress.XtraEditors.PanelControl();
            this.labelControlAvailableCols = new DevExpress.XtraEditors.LabelControl();
            this.listBoxControlAvailableCols = new DevExpress.XtraEditors.ListBoxControl();
            this.simpleButtonAddCol = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonRemoveCol = new DevExpress.XtraEditors.SimpleButton();
            this.pageGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.propertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.panelTop = new System.Windows.Forms.Panel();
            this.tbName = new DevExpress.XtraEditors.TextEdit();
            this.schemaListControl = new Quest.Toad.DB2.Doe.SchemaListControl();
            this.labelName = new System.Windows.Forms.Label();
            this.labelCreator = new System.Windows.Forms.Label();
            this.pageColumns = new Quest.Toad.Doe.Base.DoePageControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridColumns = new DevExpress.XtraGrid.GridControl();
            this.gridviewColumns = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatatype = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryComboBoxDataType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colNotNull = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repoitemNotNull = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colDefault = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.addColumnButton = new DevExpress.XtraEditors.SimpleButton();
            this.removeColumnButton = new DevExpress.XtraEditors.SimpleButton();
            this.moveDown = new DevExpress.XtraEditors.SimpleButton();
            this.moveUp = new DevExpress.XtraEditors.SimpleButton();
            this.columnPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.pagePartitions = new Quest.Toad.Doe.Base.DoePageControl();
            this.partitionControl = new Quest.Toad.DB2.Doe.IndexPartitionsControl();
            this.panelPartitionButtons = new DevExpress.XtraEditors.PanelControl();
            this.btnRemovePartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAddPartition = new DevExpress.XtraEditors.SimpleButton();
            this.pagePeriods = new Quest.Toad.Doe.Base.DoePageControl();
            this.pageHashDataOrg = new Quest.Toad.Doe.Base.DoePageControl();
            this.groupControlHashColumnsSplit = new DevExpress.XtraEditors.GroupControl();
            this.panelControlColsInHash = new DevExpress.XtraEditors.PanelControl();
            this.listBoxControlColsInHash = new DevExpress.XtraEditors.ListBoxControl();
            this.simpleButtonUp = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlColsInHash = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonDown = new DevExpress.XtraEditors.SimpleButton();
            this.collapsibleSplitter2 = new NJFLib.Controls.CollapsibleSplitter();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.labelControlHashSpace = new DevExpress.XtraEditors.LabelControl();
            this.textEditHashSpace = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlPeriods)).BeginInit();
            this.splitContainerControlPeriods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPeriods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPeriods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlAvailableCols)).BeginInit();
            this.panelControlAvailableCols.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlAvailableCols)).BeginInit();
            this.pageGeneral.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbName.Properties)).BeginInit();
            this.pageColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxDataType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoitemNotNull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.pagePartitions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelPartitionButtons)).BeginInit();
            this.panelPartitionButtons.SuspendLayout();
            this.pagePeriods.SuspendLayout();
            this.pageHashDataOrg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlHashColumnsSplit)).BeginInit();
            this.groupControlHashColumnsSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlColsInHash)).BeginInit();
            this.panelControlColsInHash.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlColsInHash)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditHashSpace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // splitContainerControlPeriods
            // 
            resources.ApplyResources(this.splitContainerControlPeriods, "splitContainerControlPeriods");
            this.helpTopicProvider.SetHelpFile(this.splitContainerControlPeriods, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainerControlPeriods, "");
            this.splitContainerControlPeriods.Horizontal = false;
            this.splitContainerControlPeriods.Name = "splitContainerControlPeriods";
            this.splitContainerControlPeriods.Panel1.Controls.Add(this.gridControlPeriods);
            this.splitContainerControlPeriods.Panel1.Controls.Add(this.panelControl3);
            resources.ApplyResources(this.splitContainerControlPeriods.Panel1, "splitContainerControlPeriods.Panel1");
            this.splitContainerControlPeriods.Panel2.Controls.Add(this.propertyGridPeriod);
            resources.ApplyResources(this.splitContainerControlPeriods.Panel2, "splitContainerControlPeriods.Panel2");
            this.splitContainerControlPeriods.SplitterPosition = 172;
            // 
            // gridControlPeriods
            // 
            resources.ApplyResources(this.gridControlPeriods, "gridControlPeriods");
            // 
            // gridControlPeriods.EmbeddedNavigator
            // 
            this.gridControlPeriods.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gridControlPeriods.EmbeddedNavigator.Margin")));
            this.helpTopicProvider.SetHelpFile(this.gridControlPeriods, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControlPeriods, "");
            this.gridControlPeriods.MainView = this.gridViewPeriods;
            this.gridControlPeriods.Name = "gridControlPeriods";
            this.gridControlPeriods.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPeriods});
            // 
            // gridViewPeriods
            // 
            this.gridViewPeriods.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnName,
            this.gridColumnBeginColumn,
            this.gridColumnEndColumn});
            this.globalImageListManager.SetGlobalImages(this.gridViewPeriods, null);
            this.gridViewPeriods.GridControl = this.gridControlPeriods;
            this.gridViewPeriods.Name = "gridViewPeriods";
            this.gridViewPeriods.OptionsView.ShowGroupPanel = false;
            this.gridViewPeriods.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewPeriods_FocusedRowChanged);
            // 
            // gridColumnName
            // 
            resources.ApplyResources(this.gridColumnName, "gridColumnName");
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnBeginColumn
            // 
            resources.ApplyResources(this.gridColumnBeginColumn, "gridColumnBeginColumn");
            this.gridColumnBeginColumn.FieldName = "BeginColumn";
            this.gridColumnBeginColumn.Name = "gridColumnBeginColumn";
            this.gridColumnBeginColumn.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnEndColumn
            // 
            resources.ApplyResources(this.gridColumnEndColumn, "gridColumnEndColumn");
            this.gridColumnEndColumn.FieldName = "EndColumn";
            this.gridColumnEndColumn.Name = "gridColumnEndColumn";
            this.gridColumnEndColumn.OptionsColumn.AllowEdit = false;
            // 
            // panelControl3
            // 
            resources.ApplyResources(this.panelControl3, "panelControl3");
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.btnPeriodAdd);
            this.panelControl3.Controls.Add(this.btnPeriodRemove);
            this.helpTopicProvider.SetHelpFile(this.panelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl3, "");
            this.panelControl3.Name = "panelControl3";
            // 
            // btnPeriodAdd
            // 
            this.globalImageListManager.SetGlobalImages(this.btnPeriodAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnPeriodAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnPeriodAdd, "");
            this.btnPeriodAdd.Image = global::Quest.Toad.Properties.Resources.Add16;
            this.btnPeriodAdd.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnPeriodAdd, "btnPeriodAdd");
            this.btnPeriodAdd.Name = "btnPeriodAdd";
            this.btnPeriodAdd.TabStop = false;
            this.btnPeriodAdd.Click += new System.EventHandler(this.btnPeriodAdd_Click);
            // 
            // btnPeriodRemove
            // 
            this.globalImageListManager.SetGlobalImages(this.btnPeriodRemove, null);
            this.helpTopicProvider.SetHelpFile(this.btnPeriodRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnPeriodRemove, "");
            this.btnPeriodRemove.Image = global::Quest.Toad.Properties.Resources.Remove16;
            this.btnPeriodRemove.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnPeriodRemove, "btnPeriodRemove");
            this.btnPeriodRemove.Name = "btnPeriodRemove";
            this.btnPeriodRemove.TabStop = false;
            this.btnPeriodRemove.Click += new System.EventHandler(this.btnPeriodRemove_Click);
            // 
            // propertyGridPeriod
            // 
            resources.ApplyResources(this.propertyGridPeriod, "propertyGridPeriod");
            this.helpTopicProvider.SetHelpFile(this.propertyGridPeriod, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGridPeriod, "");
            this.propertyGridPeriod.Name = "propertyGridPeriod";
            this.propertyGridPeriod.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridPeriod.TabStop = false;
            // 
            // panelControlAvailableCols
            // 
            this.panelControlAvailableCols.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlAvailableCols.Controls.Add(this.labelControlAvailableCols);
            this.panelControlAvailableCols.Controls.Add(this.listBoxControlAvailableCols);
            this.panelControlAvailableCols.Controls.Add(this.simpleButtonAddCol);
            this.panelControlAvailableCols.Controls.Add(this.simpleButtonRemoveCol);
            resources.ApplyResources(this.panelControlAvailableCols, "panelControlAvailableCols");
            this.helpTopicProvider.SetHelpFile(this.panelControlAvailableCols, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControlAvailableCols, "");
            this.panelControlAvailableCols.Name = "panelControlAvailableCols";
            // 
            // labelControlAvailableCols
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControlAvailableCols, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControlAvailableCols, "");
            resources.ApplyResources(this.labelControlAvailableCols, "labelControlAvailableCols");
            this.labelControlAvailableCols.Name = "labelControlAvailableCols";
            // 
            // listBoxControlAvailableCols
            // 
            resources.ApplyResources(this.listBoxControlAvailableCols, "listBoxControlAvailableCols");
            this.helpTopicProvider.SetHelpFile(this.listBoxControlAvailableCols, "");
            this.helpTopicProvider.SetHelpTopic(this.listBoxControlAvailableCols, "");
            this.listBoxControlAvailableCols.Name = "listBoxControlAvailableCols";
            this.listBoxControlAvailableCols.SelectedIndexChanged += new System.EventHandler(this.listBoxControlAvailableCols_SelectedIndexChanged);
            // 
            // simpleButtonAddCol
            // 
            resources.ApplyResources(this.simpleButtonAddCol, "simpleButtonAddCol");
            this.globalImageListManager.SetGlobalImages(this.simpleButtonAddCol, null);
            this.helpTopicProvider.SetHelpFile(this.simpleButtonAddCol, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonAddCol, "");
            this.simpleButtonAddCol.Image = global::Quest.Toad.Properties.Resources.ArrowRight16;
            this.simpleButtonAddCol.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonAddCol.Name = "simpleButtonAddCol";
            this.simpleButtonAddCol.Click += new System.EventHandler(this.simpleButtonAddCol_Click);
            // 
            // simpleButtonRemoveCol
            // 
            resources.ApplyResources(this.simpleButtonRemoveCol, "simpleButtonRemoveCol");
            this.globalImageListManager.SetGlobalImages(this.simpleButtonRemoveCol, null);
            this.helpTopicProvider.SetHelpFile(this.simpleButtonRemoveCol, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonRemoveCol, "");
            this.simpleButtonRemoveCol.Image = global::Quest.Toad.Properties.Resources.ArrowLeft16;
            this.simpleButtonRemoveCol.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonRemoveCol.Name = "simpleButtonRemoveCol";
            this.simpleButtonRemoveCol.Click += new System.EventHandler(this.simpleButtonRemoveCol_Click);
            // 
            // pageGeneral
            // 
            this.pageGeneral.Controls.Add(this.propertyGrid);
            this.pageGeneral.Controls.Add(this.panelTop);
            resources.ApplyResources(this.pageGeneral, "pageGeneral");
            this.helpTopicProvider.SetHelpFile(this.pageGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.pageGeneral, "");
            this.pageGeneral.ImageIndex = 44;
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.ShowLabel = false;
            this.pageGeneral.ShowPage = true;
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.tbName);
            this.panelTop.Controls.Add(this.schemaListControl);
            this.panelTop.Controls.Add(this.labelName);
            this.panelTop.Controls.Add(this.labelCreator);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.helpTopicProvider.SetHelpFile(this.panelTop, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
            this.panelTop.Name = "panelTop";
            this.panelTop.TabStop = true;
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.helpTopicProvider.SetHelpFile(this.tbName, "");
            this.helpTopicProvider.SetHelpTopic(this.tbName, "");
            this.tbName.Name = "tbName";
            // 
            // schemaListControl
            // 
            resources.ApplyResources(this.schemaListControl, "schemaListControl");
            this.schemaListControl.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.schemaListControl, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaListControl, "");
            this.schemaListControl.Name = "schemaListControl";
            this.schemaListControl.SchemaName = "";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.globalImageListManager.SetGlobalImages(this.labelName, null);
            this.helpTopicProvider.SetHelpFile(this.labelName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelName, "");
            this.labelName.Name = "labelName";
            this.labelName.TabStop = true;
            // 
            // labelCreator
            // 
            resources.ApplyResources(this.labelCreator, "labelCreator");
            this.globalImageListManager.SetGlobalImages(this.labelCreator, null);
            this.helpTopicProvider.SetHelpFile(this.labelCreator, "");
            this.helpTopicProvider.SetHelpTopic(this.labelCreator, "");
            this.labelCreator.Name = "labelCreator";
            this.labelCreator.TabStop = true;
            // 
            // pageColumns
            // 
            this.pageColumns.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.pageColumns, "pageColumns");
            this.helpTopicProvider.SetHelpFile(this.pageColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.pageColumns, "");
            this.pageColumns.ImageIndex = 44;
            this.pageColumns.Name = "pageColumns";
            this.pageColumns.ShowLabel = false;
            this.pageColumns.ShowPage = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.helpTopicProvider.SetHelpFile(this.splitContainer1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer1, "");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridColumns);
            this.splitContainer1.Panel1.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this.splitContainer1.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer1.Panel1, "");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.columnPropertyGrid);
            this.helpTopicProvider.SetHelpFile(this.splitContainer1.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer1.Panel2, "");
            // 
            // gridColumns
            // 
            resources.ApplyResources(this.gridColumns, "gridColumns");
            // 
            // gridColumns.EmbeddedNavigator
            // 
            this.gridColumns.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gridColumns.EmbeddedNavigator.Margin")));
            this.helpTopicProvider.SetHelpFile(this.gridColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.gridColumns, "");
            this.gridColumns.MainView = this.gridviewColumns;
            this.gridColumns.Name = "gridColumns";
            this.gridColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repoitemNotNull,
            this.repositoryComboBoxDataType});
            this.gridColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridviewColumns});
            // 
            // gridviewColumns
            // 
            // 
            // gridviewColumns.Appearance
            // 
            this.gridviewColumns.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridviewColumns.Appearance.EvenRow.BackColor")));
            this.gridviewColumns.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridviewColumns.Appearance.EvenRow.BackColor2")));
            this.gridviewColumns.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridviewColumns.Appearance.EvenRow.GradientMode")));
            this.gridviewColumns.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridviewColumns.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colDatatype,
            this.colNotNull,
            this.colDefault});
            this.globalImageListManager.SetGlobalImages(this.gridviewColumns, null);
            this.gridviewColumns.GridControl = this.gridColumns;
            this.gridviewColumns.Name = "gridviewColumns";
            this.gridviewColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridviewColumns.OptionsView.EnableAppearanceEvenRow = true;
            this.gridviewColumns.OptionsView.ShowDetailButtons = false;
            this.gridviewColumns.OptionsView.ShowGroupPanel = false;
            this.gridviewColumns.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridviewColumns_FocusedRowChanged);
            this.gridviewColumns.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridviewColumns_CellValueChanged);
            this.gridviewColumns.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridviewColumns_CustomColumnDisplayText);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            // 
            // colDatatype
            // 
            resources.ApplyResources(this.colDatatype, "colDatatype");
            this.colDatatype.ColumnEdit = this.repositoryComboBoxDataType;
            this.colDatatype.FieldName = "DatatypeTrl";
            this.colDatatype.Name = "colDatatype";
            // 
            // repositoryComboBoxDataType
            // 
            resources.ApplyResources(this.repositoryComboBoxDataType, "repositoryComboBoxDataType");
            this.repositoryComboBoxDataType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryComboBoxDataType.Buttons"))))});
            this.repositoryComboBoxDataType.DropDownRows = 10;
            this.globalImageListManager.SetGlobalImages(this.repositoryComboBoxDataType, null);
            this.repositoryComboBoxDataType.ImmediatePopup = true;
            this.repositoryComboBoxDataType.Name = "repositoryComboBoxDataType";
            this.repositoryComboBoxDataType.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.UltraFlat;
            // 
            // colNotNull
            // 
            this.colNotNull.AppearanceHeader.Options.UseTextOptions = true;
            this.colNotNull.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colNotNull, "colNotNull");
            this.colNotNull.ColumnEdit = this.repoitemNotNull;
            this.colNotNull.FieldName = "IsNotNulls";
            this.colNotNull.Name = "colNotNull";
            this.colNotNull.OptionsColumn.FixedWidth = true;
            // 
            // repoitemNotNull
            // 
            resources.ApplyResources(this.repoitemNotNull, "repoitemNotNull");
            this.globalImageListManager.SetGlobalImages(this.repoitemNotNull, null);
            this.repoitemNotNull.Name = "repoitemNotNull";
            this.repoitemNotNull.CheckedChanged += new System.EventHandler(this.repositoryItemNotNull_CheckedChanged);
            // 
            // colDefault
            // 
            resources.ApplyResources(this.colDefault, "colDefault");
            this.colDefault.FieldName = "DefaultValue";
            this.colDefault.Name = "colDefault";
            this.colDefault.OptionsColumn.AllowEdit = false;
            this.colDefault.OptionsColumn.ReadOnly = true;
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.addColumnButton);
            this.panelControl1.Controls.Add(this.removeColumnButton);
            this.panelControl1.Controls.Add(this.moveDown);
            this.panelControl1.Controls.Add(this.moveUp);
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // addColumnButton
            // 
            this.globalImageListManager.SetGlobalImages(this.addColumnButton, null);
            this.helpTopicProvider.SetHelpFile(this.addColumnButton, "");
            this.helpTopicProvider.SetHelpTopic(this.addColumnButton, "");
            this.addColumnButton.Image = global::Quest.Toad.Properties.Resources.Add16;
            this.addColumnButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.addColumnButton, "addColumnButton");
            this.addColumnButton.Name = "addColumnButton";
            this.addColumnButton.TabStop = false;
            this.addColumnButton.Click += new System.EventHandler(this.addColumnButton_Click);
            // 
            // removeColumnButton
            // 
            this.globalImageListManager.SetGlobalImages(this.removeColumnButton, null);
            this.helpTopicProvider.SetHelpFile(this.removeColumnButton, "");
            this.helpTopicProvider.SetHelpTopic(this.removeColumnButton, "");
            this.removeColumnButton.Image = global::Quest.Toad.Properties.Resources.Remove16;
            this.removeColumnButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.removeColumnButton, "removeColumnButton");
            this.removeColumnButton.Name = "removeColumnButton";
            this.removeColumnButton.TabStop = false;
            this.removeColumnButton.Click += new System.EventHandler(this.removeColumnButton_Click);
            // 
            // moveDown
            // 
            this.globalImageListManager.SetGlobalImages(this.moveDown, null);
            this.helpTopicProvider.SetHelpFile(this.moveDown, "");
            this.helpTopicProvider.SetHelpTopic(this.moveDown, "");
            this.moveDown.Image = global::Quest.Toad.Properties.Resources.ArrowDown16;
            this.moveDown.ImageIndex = 26;
            this.moveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.moveDown, "moveDown");
            this.moveDown.Name = "moveDown";
            this.moveDown.TabStop = false;
            this.moveDown.Click += new System.EventHandler(this.moveDown_Click);
            // 
            // moveUp
            // 
            this.globalImageListManager.SetGlobalImages(this.moveUp, null);
            this.helpTopicProvider.SetHelpFile(this.moveUp, "");
            this.helpTopicProvider.SetHelpTopic(this.moveUp, "");
            this.moveUp.Image = global::Quest.Toad.Properties.Resources.ArrowUp16;
            this.moveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.moveUp, "moveUp");
            this.moveUp.Name = "moveUp";
            this.moveUp.TabStop = false;
            this.moveUp.Click += new System.EventHandler(this.moveUp_Click);
            // 
            // columnPropertyGrid
            // 
            resources.ApplyResources(this.columnPropertyGrid, "columnPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.columnPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.columnPropertyGrid, "");
            this.columnPropertyGrid.Name = "columnPropertyGrid";
            this.columnPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.columnPropertyGrid.TabStop = false;
            this.columnPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.columnPropertyGrid_PropertyValueChanged);
            // 
            // pagePartitions
            // 
            this.pagePartitions.Controls.Add(this.partitionControl);
            this.pagePartitions.Controls.Add(this.panelPartitionButtons);
            resources.ApplyResources(this.pagePartitions, "pagePartitions");
            this.helpTopicProvider.SetHelpFile(this.pagePartitions, "");
            this.helpTopicProvider.SetHelpTopic(this.pagePartitions, "");
            this.pagePartitions.ImageIndex = 44;
            this.pagePartitions.Name = "pagePartitions";
            this.pagePartitions.ShowLabel = false;
            this.pagePartitions.ShowPage = true;
            // 
            // partitionControl
            // 
            this.partitionControl.ColumnAutoWidth = false;
            this.partitionControl.Connection = null;
            resources.ApplyResources(this.partitionControl, "partitionControl");
            this.partitionControl.HashSpaceColVisible = false;
            this.helpTopicProvider.SetHelpFile(this.partitionControl, "");
            this.helpTopicProvider.SetHelpTopic(this.partitionControl, "");
            this.partitionControl.Name = "partitionControl";
            this.partitionControl.ObjectType = Quest.Toad.DB2.Doe.ObjectType.Table;
            this.partitionControl.TabStop = false;
            // 
            // panelPartitionButtons
            // 
            resources.ApplyResources(this.panelPartitionButtons, "panelPartitionButtons");
            this.panelPartitionButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelPartitionButtons.Controls.Add(this.btnRemovePartition);
            this.panelPartitionButtons.Controls.Add(this.buttonAddPartition);
            this.helpTopicProvider.SetHelpFile(this.panelPartitionButtons, "");
            this.helpTopicProvider.SetHelpTopic(this.panelPartitionButtons, "");
            this.panelPartitionButtons.Name = "panelPartitionButtons";
            // 
            // btnRemovePartition
            // 
            this.globalImageListManager.SetGlobalImages(this.btnRemovePartition, null);
            this.helpTopicProvider.SetHelpFile(this.btnRemovePartition, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemovePartition, "");
            this.btnRemovePartition.Image = global::Quest.Toad.Properties.Resources.Remove16;
            this.btnRemovePartition.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnRemovePartition, "btnRemovePartition");
            this.btnRemovePartition.Name = "btnRemovePartition";
            this.btnRemovePartition.Click += new System.EventHandler(this.RemovePartition);
            // 
            // buttonAddPartition
            // 
            this.globalImageListManager.SetGlobalImages(this.buttonAddPartition, null);
            this.helpTopicProvider.SetHelpFile(this.buttonAddPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAddPartition, "");
            this.buttonAddPartition.Image = global::Quest.Toad.Properties.Resources.Add16;
            this.buttonAddPartition.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.buttonAddPartition, "buttonAddPartition");
            this.buttonAddPartition.Name = "buttonAddPartition";
            this.buttonAddPartition.Click += new System.EventHandler(this.AddPartition);
            // 
            // pagePeriods
            // 
            this.pagePeriods.Controls.Add(this.splitContainerControlPeriods);
            resources.ApplyResources(this.pagePeriods, "pagePeriods");
            this.helpTopicProvider.SetHelpFile(this.pagePeriods, "");
            this.helpTopicProvider.SetHelpTopic(this.pagePeriods, "");
            this.pagePeriods.ImageIndex = 44;
            this.pagePeriods.Name = "pagePeriods";
            this.pagePeriods.ShowLabel = false;
            this.pagePeriods.ShowPage = true;
            // 
            // pageHashDataOrg
            // 
            this.pageHashDataOrg.Controls.Add(this.groupControlHashColumnsSplit);
            this.pageHashDataOrg.Controls.Add(this.panelControl2);
            resources.ApplyResources(this.pageHashDataOrg, "pageHashDataOrg");
            this.helpTopicProvider.SetHelpFile(this.pageHashDataOrg, "");
            this.helpTopicProvider.SetHelpTopic(this.pageHashDataOrg, "");
            this.pageHashDataOrg.ImageIndex = 44;
            this.pageHashDataOrg.Name = "pageHashDataOrg";
            this.pageHashDataOrg.ShowLabel = false;
            this.pageHashDataOrg.ShowPage = true;
            // 
            // groupControlHashColumnsSplit
            // 
            this.groupControlHashColumnsSplit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControlHashColumnsSplit.Controls.Add(this.panelControlColsInHash);
            this.groupControlHashColumnsSplit.Controls.Add(this.collapsibleSplitter2);
            this.groupControlHashColumnsSplit.Controls.Add(this.panelControlAvailableCols);
            resources.ApplyResources(this.groupControlHashColumnsSplit, "groupControlHashColumnsSplit");
            this.helpTopicProvider.SetHelpFile(this.groupControlHashColumnsSplit, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControlHashColumnsSplit, "");
            this.groupControlHashColumnsSplit.Name = "groupControlHashColumnsSplit";
            // 
            // panelControlColsInHash
            // 
            this.panelControlColsInHash.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlColsInHash.Controls.Add(this.listBoxControlColsInHash);
            this.panelControlColsInHash.Controls.Add(this.simpleButtonUp);
            this.panelControlColsInHash.Controls.Add(this.labelControlColsInHash);
            this.panelControlColsInHash.Controls.Add(this.simpleButtonDown);
            resources.ApplyResources(this.panelControlColsInHash, "panelControlColsInHash");
            this.helpTopicProvider.SetHelpFile(this.panelControlColsInHash, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControlColsInHash, "");
            this.panelControlColsInHash.Name = "panelControlColsInHash";
            // 
            // listBoxControlColsInHash
            // 
            resources.ApplyResources(this.listBoxControlColsInHash, "listBoxControlColsInHash");
            this.helpTopicProvider.SetHelpFile(this.listBoxControlColsInHash, "");
            this.helpTopicProvider.SetHelpTopic(this.listBoxControlColsInHash, "");
            this.listBoxControlColsInHash.Name = "listBoxControlColsInHash";
            this.listBoxControlColsInHash.SelectedIndexChanged += new System.EventHandler(this.listBoxControlColsInHash_SelectedIndexChanged);
            // 
            // simpleButtonUp
            // 
            resources.ApplyResources(this.simpleButtonUp, "simpleButtonUp");
            this.globalImageListManager.SetGlobalImages(this.simpleButtonUp, null);
            this.helpTopicProvider.SetHelpFile(this.simpleButtonUp, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonUp, "");
            this.simpleButtonUp.Image = global::Quest.Toad.Properties.Resources.ArrowUp16;
            this.simpleButtonUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonUp.Name = "simpleButtonUp";
            this.simpleButtonUp.Click += new System.EventHandler(this.simpleButtonUp_Click);
            // 
            // labelControlColsInHash
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControlColsInHash, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControlColsInHash, "");
            resources.ApplyResources(this.labelControlColsInHash, "labelControlColsInHash");
            this.labelControlColsInHash.Name = "labelControlColsInHash";
            // 
            // simpleButtonDown
            // 
            resources.ApplyResources(this.simpleButtonDown, "simpleButtonDown");
            this.globalImageListManager.SetGlobalImages(this.simpleButtonDown, null);
            this.helpTopicProvider.SetHelpFile(this.simpleButtonDown, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonDown, "");
            this.simpleButtonDown.Image = global::Quest.Toad.Properties.Resources.ArrowDown16;
            this.simpleButtonDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonDown.Name = "simpleButtonDown";
            this.simpleButtonDown.Click += new System.EventHandler(this.simpleButtonDown_Click);
            // 
            // collapsibleSplitter2
            // 
            this.collapsibleSplitter2.AnimationDelay = 20;
            this.collapsibleSplitter2.AnimationStep = 20;
            this.collapsibleSplitter2.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter2.ControlToHide = null;
            this.collapsibleSplitter2.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter2, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter2, "");
            this.collapsibleSplitter2.HotColor = System.Drawing.Color.Lavender;
            resources.ApplyResources(this.collapsibleSplitter2, "collapsibleSplitter2");
            this.collapsibleSplitter2.Name = "splitterColumns";
            this.collapsibleSplitter2.TabStop = false;
            this.collapsibleSplitter2.UseAnimations = false;
            this.collapsibleSplitter2.VisualStyle = NJFLib.Controls.VisualStyles.Mozilla;
            // 
            // panelControl2
            // 
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.labelControlHashSpace);
            this.panelControl2.Controls.Add(this.textEditHashSpace);
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
            // 
            // labelControlHashSpace
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControlHashSpace, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControlHashSpace, "");
            resources.ApplyResources(this.labelControlHashSpace, "labelControlHashSpace");
            this.labelControlHashSpace.Name = "labelControlHashSpace";
            // 
            // textEditHashSpace
            // 
            resources.ApplyResources(this.textEditHashSpace, "textEditHashSpace");
            this.helpTopicProvider.SetHelpFile(this.textEditHashSpace, "");
            this.helpTopicProvider.SetHelpTopic(this.textEditHashSpace, "");
            this.textEditHashSpace.Name = "textEditHashSpace";
            this.textEditHashSpace.Properties.Mask.EditMask = resources.GetString("textEditHashSpace.Properties.Mask.EditMask");
            this.textEditHashSpace.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditHashSpace.Properties.Mask.MaskType")));
            // 
            // TableEditorZOS
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pageColumns);
            this.Controls.Add(this.pageGeneral);
            this.Controls.Add(this.pagePartitions);
            this.Controls.Add(this.pagePeriods);
            this.Controls.Add(this.pageHashDataOrg);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.KeepMarqueeBar = true;
            this.Name = "TableEditorZOS";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.pageGeneral,
            this.pageColumns,
            this.pagePartitions,
            this.pagePeriods,
            this.pageHashDataOrg});
            this.ShowSqlPage = true;
            this.TopPanel = this.panelTop;
            this.ActivePageChanged += new System.EventHandler(this.TableEditorZOS_ActivePageChanged);
            this.Controls.SetChildIndex(this.pageHashDataOrg, 0);
            this.Controls.SetChildIndex(this.pagePeriods, 0);
            this.Controls.SetChildIndex(this.pagePartitions, 0);
            this.Controls.SetChildIndex(this.pageGeneral, 0);
            this.Controls.SetChildIndex(this.pageColumns, 0);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlPeriods)).EndInit();
            this.splitContainerControlPeriods.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPeriods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPeriods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlAvailableCols)).EndInit();
            this.panelControlAvailableCols.ResumeLayout(false);
            this.panelControlAvailableCols.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlAvailableCols)).EndInit();
            this.pageGeneral.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbName.Properties)).EndInit();
            this.pageColumns.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxDataType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoitemNotNull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.pagePartitions.ResumeLayout(false);
            this.pagePartitions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelPartitionButtons)).EndInit();
            this.panelPartitionButtons.ResumeLayout(false);
            this.pagePeriods.ResumeLayout(false);
            this.pageHashDataOrg.ResumeLayout(false);
            this.pageHashDataOrg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlHashColumnsSplit)).EndInit();
            this.groupControlHashColumnsSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlColsInHash)).EndInit();
            this.panelControlColsInHash.ResumeLayout(false);
            this.panelControlColsInHash.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlColsInHash)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditHashSpace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

	}
}
