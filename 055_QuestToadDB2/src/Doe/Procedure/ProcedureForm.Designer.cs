using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Doe.Base;
using Quest.Toad.Doe;
using Quest.Toad.Editor;
using Quest.Toad.DB2.Doe.SubroutineZOS;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl;

namespace Quest.Toad.DB2.Doe.Procedure
{
	public partial class ProcedureForm
	{
        private System.ComponentModel.IContainer components = null;
        private DoePageControl pgctlGeneral;
        private Panel panel1;
        private SchemaListControl schemaListControl;
        private DevExpress.XtraEditors.TextEdit textName;
        private Label label2;
        private Label label1;
        private LivePropertyGrid propertyGrid;
        private Quest.Toad.Doe.Base.DoePageControl pgctlParameters;
        private Quest.Toad.Doe.Base.DoePageControl pgctlSqlBody;
        private DevExpress.XtraGrid.GridControl gridParameter;
        private GridView gridViewParam;
        private GridColumn paramName;
        private GridColumn paramMode;
        private RepositoryItemComboBox riModeCombo;
        private GridColumn paramColumnSQL;
        private Quest.Toad.Editor.EditorControl memoEdit1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private LivePropertyGrid propertyGridParam;

        private GridColumn paramOrdinal;
        private Label lblSpecificType;
        private DevExpress.XtraEditors.ComboBoxEdit cbxSpecificType;
        private GridColumn paramDefaultValue;
        private Quest.Toad.Doe.Base.DoePageControl pgctlDeclarations;
        private SplitContainer splitContainer2;
        private SimpleButton btnDeclUp;
        private SimpleButton btnDeclDown;
        private SimpleButton btnAddDecl;
        private SimpleButton btnRemoveDecl;
        private DevExpress.XtraGrid.GridControl gridDeclaration;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDecl;
        private GridColumn declName;
        private GridColumn declType;
        private GridColumn declNotNull;
        private GridColumn declOrdinal;
        private RepositoryItemCheckEdit riCheckEdit;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGridDeclaration;
        private GridColumn declConstant;
        private GridColumn declDefault;
        private RepositoryItemTextEdit repositoryItemDefaultTextEdit;
        private SimpleButton addParameterButton;
        private SimpleButton upParameterButton;
        private SimpleButton removeParameterButton;
        private SimpleButton downParameterButton;
        private PanelControl panelControl1;
        private PanelControl modulePanel;
        private DevExpress.XtraEditors.TextEdit moduleTextEdit;
        private Label moduleLabel;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcedureForm));
			this.pgctlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
			this.propertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.lblSpecificType = new System.Windows.Forms.Label();
			this.textName = new DevExpress.XtraEditors.TextEdit();
			this.cbxSpecificType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.modulePanel = new DevExpress.XtraEditors.PanelControl();
			this.moduleTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.moduleLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.schemaListControl = new Quest.Toad.DB2.Doe.SchemaListControl();
			this.label1 = new System.Windows.Forms.Label();
			this.pgctlParameters = new Quest.Toad.Doe.Base.DoePageControl();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.addParameterButton = new DevExpress.XtraEditors.SimpleButton();
			this.upParameterButton = new DevExpress.XtraEditors.SimpleButton();
			this.removeParameterButton = new DevExpress.XtraEditors.SimpleButton();
			this.downParameterButton = new DevExpress.XtraEditors.SimpleButton();
			this.gridParameter = new DevExpress.XtraGrid.GridControl();
			this.gridViewParam = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.paramMode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.riModeCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.paramName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.paramColumnSQL = new DevExpress.XtraGrid.Columns.GridColumn();
			this.paramDefaultValue = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemDefaultTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.paramOrdinal = new DevExpress.XtraGrid.Columns.GridColumn();
			this.propertyGridParam = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.pgctlSqlBody = new Quest.Toad.Doe.Base.DoePageControl();
			this.memoEdit1 = new Quest.Toad.Editor.EditorControl();
			this.pgctlDeclarations = new Quest.Toad.Doe.Base.DoePageControl();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.btnDeclUp = new DevExpress.XtraEditors.SimpleButton();
			this.btnDeclDown = new DevExpress.XtraEditors.SimpleButton();
			this.btnAddDecl = new DevExpress.XtraEditors.SimpleButton();
			this.btnRemoveDecl = new DevExpress.XtraEditors.SimpleButton();
			this.gridDeclaration = new DevExpress.XtraGrid.GridControl();
			this.gridViewDecl = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.declName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.declConstant = new DevExpress.XtraGrid.Columns.GridColumn();
			this.riCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.declType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.declNotNull = new DevExpress.XtraGrid.Columns.GridColumn();
			this.declDefault = new DevExpress.XtraGrid.Columns.GridColumn();
			this.declOrdinal = new DevExpress.XtraGrid.Columns.GridColumn();
			this.propertyGridDeclaration = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.pgctlGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxSpecificType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.modulePanel)).BeginInit();
			this.modulePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.moduleTextEdit.Properties)).BeginInit();
			this.panel1.SuspendLayout();
			this.pgctlParameters.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridParameter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewParam)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riModeCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDefaultTextEdit)).BeginInit();
			this.pgctlSqlBody.SuspendLayout();
			this.pgctlDeclarations.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridDeclaration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDecl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// pgctlGeneral
			// 
			this.pgctlGeneral.Controls.Add(this.propertyGrid);
			this.pgctlGeneral.Controls.Add(this.panelControl1);
			this.pgctlGeneral.Controls.Add(this.modulePanel);
			this.pgctlGeneral.Controls.Add(this.panel1);
			resources.ApplyResources(this.pgctlGeneral, "pgctlGeneral");
			this.helpTopicProvider.SetHelpFile(this.pgctlGeneral, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlGeneral, "");
			this.pgctlGeneral.ImageIndex = 44;
			this.pgctlGeneral.Name = "pgctlGeneral";
			this.pgctlGeneral.ShowLabel = false;
			this.pgctlGeneral.ShowPage = true;
			// 
			// propertyGrid
			// 
			resources.ApplyResources(this.propertyGrid, "propertyGrid");
			this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			// 
			// panelControl1
			// 
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.lblSpecificType);
			this.panelControl1.Controls.Add(this.textName);
			this.panelControl1.Controls.Add(this.cbxSpecificType);
			this.panelControl1.Controls.Add(this.label2);
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
			this.panelControl1.Name = "panelControl1";
			// 
			// lblSpecificType
			// 
			resources.ApplyResources(this.lblSpecificType, "lblSpecificType");
			this.helpTopicProvider.SetHelpFile(this.lblSpecificType, "");
			this.helpTopicProvider.SetHelpTopic(this.lblSpecificType, "");
			this.lblSpecificType.Name = "lblSpecificType";
			// 
			// textName
			// 
			resources.ApplyResources(this.textName, "textName");
			this.helpTopicProvider.SetHelpFile(this.textName, "");
			this.helpTopicProvider.SetHelpTopic(this.textName, "");
			this.textName.Name = "textName";
			this.textName.TextChanged += new System.EventHandler(this.textName_TextChanged);
			// 
			// cbxSpecificType
			// 
			resources.ApplyResources(this.cbxSpecificType, "cbxSpecificType");
			this.helpTopicProvider.SetHelpFile(this.cbxSpecificType, "");
			this.helpTopicProvider.SetHelpTopic(this.cbxSpecificType, "");
			this.cbxSpecificType.Name = "cbxSpecificType";
			this.cbxSpecificType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxSpecificType.Properties.Buttons"))))});
			this.cbxSpecificType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbxSpecificType.SelectedValueChanged += new System.EventHandler(this.cbxSpecificType_SelectedValueChanged);
			// 
			// label2
			// 
			this.helpTopicProvider.SetHelpFile(this.label2, "");
			this.helpTopicProvider.SetHelpTopic(this.label2, "");
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.label2.TabStop = true;
			// 
			// modulePanel
			// 
			this.modulePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.modulePanel.Controls.Add(this.moduleTextEdit);
			this.modulePanel.Controls.Add(this.moduleLabel);
			resources.ApplyResources(this.modulePanel, "modulePanel");
			this.helpTopicProvider.SetHelpFile(this.modulePanel, "");
			this.helpTopicProvider.SetHelpTopic(this.modulePanel, "");
			this.modulePanel.Name = "modulePanel";
			// 
			// moduleTextEdit
			// 
			resources.ApplyResources(this.moduleTextEdit, "moduleTextEdit");
			this.helpTopicProvider.SetHelpFile(this.moduleTextEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.moduleTextEdit, "");
			this.moduleTextEdit.Name = "moduleTextEdit";
			// 
			// moduleLabel
			// 
			resources.ApplyResources(this.moduleLabel, "moduleLabel");
			this.helpTopicProvider.SetHelpFile(this.moduleLabel, "");
			this.helpTopicProvider.SetHelpTopic(this.moduleLabel, "");
			this.moduleLabel.Name = "moduleLabel";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.schemaListControl);
			this.panel1.Controls.Add(this.label1);
			resources.ApplyResources(this.panel1, "panel1");
			this.helpTopicProvider.SetHelpFile(this.panel1, "");
			this.helpTopicProvider.SetHelpTopic(this.panel1, "");
			this.panel1.Name = "panel1";
			this.panel1.TabStop = true;
			// 
			// schemaListControl
			// 
			resources.ApplyResources(this.schemaListControl, "schemaListControl");
			this.schemaListControl.Connection = null;
			this.helpTopicProvider.SetHelpFile(this.schemaListControl, "");
			this.helpTopicProvider.SetHelpTopic(this.schemaListControl, "");
			this.schemaListControl.Name = "schemaListControl";
			this.schemaListControl.SchemaName = "";
			this.schemaListControl.ShowSystemSchemas = false;
			this.schemaListControl.SchemaChanged += new System.EventHandler(this.schemaListControl_SchemaChanged);
			// 
			// label1
			// 
			this.helpTopicProvider.SetHelpFile(this.label1, "");
			this.helpTopicProvider.SetHelpTopic(this.label1, "");
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.TabStop = true;
			// 
			// pgctlParameters
			// 
			this.pgctlParameters.Controls.Add(this.splitContainer1);
			resources.ApplyResources(this.pgctlParameters, "pgctlParameters");
			this.pgctlParameters.ForeColor = System.Drawing.Color.Black;
			this.helpTopicProvider.SetHelpFile(this.pgctlParameters, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlParameters, "");
			this.pgctlParameters.ImageIndex = 44;
			this.pgctlParameters.Name = "pgctlParameters";
			this.pgctlParameters.ShowLabel = false;
			this.pgctlParameters.ShowPage = true;
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.helpTopicProvider.SetHelpFile(this.splitContainer1, "");
			this.helpTopicProvider.SetHelpTopic(this.splitContainer1, "");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.addParameterButton);
			this.splitContainer1.Panel1.Controls.Add(this.upParameterButton);
			this.splitContainer1.Panel1.Controls.Add(this.removeParameterButton);
			this.splitContainer1.Panel1.Controls.Add(this.downParameterButton);
			this.splitContainer1.Panel1.Controls.Add(this.gridParameter);
			this.helpTopicProvider.SetHelpFile(this.splitContainer1.Panel1, "");
			this.helpTopicProvider.SetHelpTopic(this.splitContainer1.Panel1, "");
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.propertyGridParam);
			this.helpTopicProvider.SetHelpFile(this.splitContainer1.Panel2, "");
			this.helpTopicProvider.SetHelpTopic(this.splitContainer1.Panel2, "");
			// 
			// addParameterButton
			// 
			resources.ApplyResources(this.addParameterButton, "addParameterButton");
			this.helpTopicProvider.SetHelpFile(this.addParameterButton, "");
			this.helpTopicProvider.SetHelpTopic(this.addParameterButton, "");
			this.addParameterButton.Image = global::Quest.Toad.Properties.Resources.Add16;
			this.addParameterButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.addParameterButton.Name = "addParameterButton";
			this.addParameterButton.TabStop = false;
			this.addParameterButton.Click += new System.EventHandler(this.btnAddParameter_Click);
			// 
			// upParameterButton
			// 
			resources.ApplyResources(this.upParameterButton, "upParameterButton");
			this.helpTopicProvider.SetHelpFile(this.upParameterButton, "");
			this.helpTopicProvider.SetHelpTopic(this.upParameterButton, "");
			this.upParameterButton.Image = global::Quest.Toad.Properties.Resources.ArrowUp16;
			this.upParameterButton.ImageIndex = 25;
			this.upParameterButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.upParameterButton.Name = "upParameterButton";
			this.upParameterButton.TabStop = false;
			this.upParameterButton.Click += new System.EventHandler(this.btnParamUp_Click);
			// 
			// removeParameterButton
			// 
			resources.ApplyResources(this.removeParameterButton, "removeParameterButton");
			this.helpTopicProvider.SetHelpFile(this.removeParameterButton, "");
			this.helpTopicProvider.SetHelpTopic(this.removeParameterButton, "");
			this.removeParameterButton.Image = global::Quest.Toad.Properties.Resources.Remove16;
			this.removeParameterButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.removeParameterButton.Name = "removeParameterButton";
			this.removeParameterButton.TabStop = false;
			this.removeParameterButton.Click += new System.EventHandler(this.btnRemoveParam_Click);
			// 
			// downParameterButton
			// 
			resources.ApplyResources(this.downParameterButton, "downParameterButton");
			this.helpTopicProvider.SetHelpFile(this.downParameterButton, "");
			this.helpTopicProvider.SetHelpTopic(this.downParameterButton, "");
			this.downParameterButton.Image = global::Quest.Toad.Properties.Resources.ArrowDown16;
			this.downParameterButton.ImageIndex = 26;
			this.downParameterButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.downParameterButton.Name = "downParameterButton";
			this.downParameterButton.TabStop = false;
			this.downParameterButton.Click += new System.EventHandler(this.btnParamDown_Click);
			// 
			// gridParameter
			// 
			resources.ApplyResources(this.gridParameter, "gridParameter");
			this.helpTopicProvider.SetHelpFile(this.gridParameter, "");
			this.helpTopicProvider.SetHelpTopic(this.gridParameter, "");
			this.gridParameter.MainView = this.gridViewParam;
			this.gridParameter.Name = "gridParameter";
			this.gridParameter.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riModeCombo,
            this.repositoryItemDefaultTextEdit});
			this.gridParameter.TabStop = false;
			this.gridParameter.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewParam});
			// 
			// gridViewParam
			// 
			this.gridViewParam.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.paramMode,
            this.paramName,
            this.paramColumnSQL,
            this.paramDefaultValue,
            this.paramOrdinal});
			this.gridViewParam.GridControl = this.gridParameter;
			this.gridViewParam.Name = "gridViewParam";
			this.gridViewParam.OptionsView.ShowDetailButtons = false;
			this.gridViewParam.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridViewParam.OptionsView.ShowGroupPanel = false;
			this.gridViewParam.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.paramOrdinal, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridViewParam.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewParam_FocusedRowChanged);
			this.gridViewParam.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewParm_CellValueChanged);
			// 
			// paramMode
			// 
			resources.ApplyResources(this.paramMode, "paramMode");
			this.paramMode.ColumnEdit = this.riModeCombo;
			this.paramMode.FieldName = "paramMode";
			this.paramMode.Name = "paramMode";
			this.paramMode.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// riModeCombo
			// 
			this.riModeCombo.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.riModeCombo, "riModeCombo");
			this.riModeCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riModeCombo.Buttons"))))});
			this.riModeCombo.Name = "riModeCombo";
			this.riModeCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// paramName
			// 
			resources.ApplyResources(this.paramName, "paramName");
			this.paramName.FieldName = "paramName";
			this.paramName.Name = "paramName";
			this.paramName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// paramColumnSQL
			// 
			resources.ApplyResources(this.paramColumnSQL, "paramColumnSQL");
			this.paramColumnSQL.FieldName = "paramColumnSQL";
			this.paramColumnSQL.Name = "paramColumnSQL";
			this.paramColumnSQL.OptionsColumn.AllowEdit = false;
			this.paramColumnSQL.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// paramDefaultValue
			// 
			resources.ApplyResources(this.paramDefaultValue, "paramDefaultValue");
			this.paramDefaultValue.ColumnEdit = this.repositoryItemDefaultTextEdit;
			this.paramDefaultValue.FieldName = "paramDefaultValue";
			this.paramDefaultValue.Name = "paramDefaultValue";
			// 
			// repositoryItemDefaultTextEdit
			// 
			resources.ApplyResources(this.repositoryItemDefaultTextEdit, "repositoryItemDefaultTextEdit");
			this.repositoryItemDefaultTextEdit.Name = "repositoryItemDefaultTextEdit";
			this.repositoryItemDefaultTextEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemDefaultTextEdit_EditValueChanging);
			// 
			// paramOrdinal
			// 
			resources.ApplyResources(this.paramOrdinal, "paramOrdinal");
			this.paramOrdinal.FieldName = "paramOrdinal";
			this.paramOrdinal.Name = "paramOrdinal";
			this.paramOrdinal.OptionsColumn.AllowEdit = false;
			this.paramOrdinal.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			// 
			// propertyGridParam
			// 
			resources.ApplyResources(this.propertyGridParam, "propertyGridParam");
			this.helpTopicProvider.SetHelpFile(this.propertyGridParam, "");
			this.helpTopicProvider.SetHelpTopic(this.propertyGridParam, "");
			this.propertyGridParam.Name = "propertyGridParam";
			this.propertyGridParam.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.propertyGridParam.Enter += new System.EventHandler(this.propertyGridParam_Enter);
			// 
			// pgctlSqlBody
			// 
			this.pgctlSqlBody.Controls.Add(this.memoEdit1);
			resources.ApplyResources(this.pgctlSqlBody, "pgctlSqlBody");
			this.pgctlSqlBody.ForeColor = System.Drawing.Color.Black;
			this.helpTopicProvider.SetHelpFile(this.pgctlSqlBody, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlSqlBody, "");
			this.pgctlSqlBody.ImageIndex = 44;
			this.pgctlSqlBody.Name = "pgctlSqlBody";
			this.pgctlSqlBody.ShowLabel = false;
			this.pgctlSqlBody.ShowPage = true;
			this.pgctlSqlBody.Enter += new System.EventHandler(this.pgctlSqlBody_Enter);
			// 
			// memoEdit1
			// 
			this.memoEdit1.AllowDrop = true;
			resources.ApplyResources(this.memoEdit1, "memoEdit1");
			this.memoEdit1.AutoList = true;
			this.memoEdit1.EditorForm = null;
			this.memoEdit1.Encoding = null;
			this.helpTopicProvider.SetHelpFile(this.memoEdit1, "");
			this.helpTopicProvider.SetHelpTopic(this.memoEdit1, "");
			this.memoEdit1.HighlightDateRangeLabels = false;
			this.memoEdit1.HighPerformanceMode = false;
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.ReadOnly = false;
			// 
			// pgctlDeclarations
			// 
			this.pgctlDeclarations.Controls.Add(this.splitContainer2);
			this.pgctlDeclarations.Description = null;
			this.helpTopicProvider.SetHelpFile(this.pgctlDeclarations, "");
			this.helpTopicProvider.SetHelpTopic(this.pgctlDeclarations, "");
			this.pgctlDeclarations.ImageIndex = 44;
			resources.ApplyResources(this.pgctlDeclarations, "pgctlDeclarations");
			this.pgctlDeclarations.Name = "pgctlDeclarations";
			this.pgctlDeclarations.ShowLabel = false;
			this.pgctlDeclarations.ShowPage = true;
			// 
			// splitContainer2
			// 
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
			this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.helpTopicProvider.SetHelpFile(this.splitContainer2, "");
			this.helpTopicProvider.SetHelpTopic(this.splitContainer2, "");
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.btnDeclUp);
			this.splitContainer2.Panel1.Controls.Add(this.btnDeclDown);
			this.splitContainer2.Panel1.Controls.Add(this.btnAddDecl);
			this.splitContainer2.Panel1.Controls.Add(this.btnRemoveDecl);
			this.splitContainer2.Panel1.Controls.Add(this.gridDeclaration);
			this.helpTopicProvider.SetHelpFile(this.splitContainer2.Panel1, "");
			this.helpTopicProvider.SetHelpTopic(this.splitContainer2.Panel1, "");
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.propertyGridDeclaration);
			this.helpTopicProvider.SetHelpFile(this.splitContainer2.Panel2, "");
			this.helpTopicProvider.SetHelpTopic(this.splitContainer2.Panel2, "");
			// 
			// btnDeclUp
			// 
			resources.ApplyResources(this.btnDeclUp, "btnDeclUp");
			this.helpTopicProvider.SetHelpFile(this.btnDeclUp, "");
			this.helpTopicProvider.SetHelpTopic(this.btnDeclUp, "");
			this.btnDeclUp.Image = global::Quest.Toad.Properties.Resources.ArrowUp16;
			this.btnDeclUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnDeclUp.Name = "btnDeclUp";
			this.btnDeclUp.TabStop = false;
			this.btnDeclUp.Click += new System.EventHandler(this.btnDeclUp_Click);
			// 
			// btnDeclDown
			// 
			resources.ApplyResources(this.btnDeclDown, "btnDeclDown");
			this.helpTopicProvider.SetHelpFile(this.btnDeclDown, "");
			this.helpTopicProvider.SetHelpTopic(this.btnDeclDown, "");
			this.btnDeclDown.Image = global::Quest.Toad.Properties.Resources.ArrowDown16;
			this.btnDeclDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnDeclDown.Name = "btnDeclDown";
			this.btnDeclDown.TabStop = false;
			this.btnDeclDown.Click += new System.EventHandler(this.btnDeclDown_Click);
			// 
			// btnAddDecl
			// 
			resources.ApplyResources(this.btnAddDecl, "btnAddDecl");
			this.helpTopicProvider.SetHelpFile(this.btnAddDecl, "");
			this.helpTopicProvider.SetHelpTopic(this.btnAddDecl, "");
			this.btnAddDecl.Image = global::Quest.Toad.Properties.Resources.Add16;
			this.btnAddDecl.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnAddDecl.Name = "btnAddDecl";
			this.btnAddDecl.TabStop = false;
			this.btnAddDecl.Click += new System.EventHandler(this.btnAddDecl_Click);
			// 
			// btnRemoveDecl
			// 
			resources.ApplyResources(this.btnRemoveDecl, "btnRemoveDecl");
			this.helpTopicProvider.SetHelpFile(this.btnRemoveDecl, "");
			this.helpTopicProvider.SetHelpTopic(this.btnRemoveDecl, "");
			this.btnRemoveDecl.Image = global::Quest.Toad.Properties.Resources.Remove16;
			this.btnRemoveDecl.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRemoveDecl.Name = "btnRemoveDecl";
			this.btnRemoveDecl.TabStop = false;
			this.btnRemoveDecl.Click += new System.EventHandler(this.btnRemoveDecl_Click);
			// 
			// gridDeclaration
			// 
			resources.ApplyResources(this.gridDeclaration, "gridDeclaration");
			this.helpTopicProvider.SetHelpFile(this.gridDeclaration, "");
			this.helpTopicProvider.SetHelpTopic(this.gridDeclaration, "");
			this.gridDeclaration.MainView = this.gridViewDecl;
			this.gridDeclaration.Name = "gridDeclaration";
			this.gridDeclaration.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riCheckEdit});
			this.gridDeclaration.TabStop = false;
			this.gridDeclaration.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDecl});
			// 
			// gridViewDecl
			// 
			this.gridViewDecl.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.declName,
            this.declConstant,
            this.declType,
            this.declNotNull,
            this.declDefault,
            this.declOrdinal});
			this.gridViewDecl.GridControl = this.gridDeclaration;
			this.gridViewDecl.Name = "gridViewDecl";
			this.gridViewDecl.OptionsView.ShowDetailButtons = false;
			this.gridViewDecl.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridViewDecl.OptionsView.ShowGroupPanel = false;
			this.gridViewDecl.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.declOrdinal, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridViewDecl.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewDecl_FocusedRowChanged);
			this.gridViewDecl.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewDecl_CellValueChanged);
			// 
			// declName
			// 
			resources.ApplyResources(this.declName, "declName");
			this.declName.FieldName = "declName";
			this.declName.Name = "declName";
			this.declName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// declConstant
			// 
			resources.ApplyResources(this.declConstant, "declConstant");
			this.declConstant.ColumnEdit = this.riCheckEdit;
			this.declConstant.FieldName = "declConstant";
			this.declConstant.Name = "declConstant";
			this.declConstant.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// riCheckEdit
			// 
			resources.ApplyResources(this.riCheckEdit, "riCheckEdit");
			this.riCheckEdit.Name = "riCheckEdit";
			// 
			// declType
			// 
			resources.ApplyResources(this.declType, "declType");
			this.declType.FieldName = "declTypeFull";
			this.declType.Name = "declType";
			this.declType.OptionsColumn.AllowEdit = false;
			this.declType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// declNotNull
			// 
			resources.ApplyResources(this.declNotNull, "declNotNull");
			this.declNotNull.ColumnEdit = this.riCheckEdit;
			this.declNotNull.FieldName = "declNotNull";
			this.declNotNull.Name = "declNotNull";
			this.declNotNull.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// declDefault
			// 
			resources.ApplyResources(this.declDefault, "declDefault");
			this.declDefault.FieldName = "declDefault";
			this.declDefault.Name = "declDefault";
			this.declDefault.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// declOrdinal
			// 
			resources.ApplyResources(this.declOrdinal, "declOrdinal");
			this.declOrdinal.FieldName = "declOrdinal";
			this.declOrdinal.Name = "declOrdinal";
			this.declOrdinal.OptionsColumn.AllowEdit = false;
			this.declOrdinal.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			// 
			// propertyGridDeclaration
			// 
			resources.ApplyResources(this.propertyGridDeclaration, "propertyGridDeclaration");
			this.helpTopicProvider.SetHelpFile(this.propertyGridDeclaration, "");
			this.helpTopicProvider.SetHelpTopic(this.propertyGridDeclaration, "");
			this.propertyGridDeclaration.Name = "propertyGridDeclaration";
			this.propertyGridDeclaration.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			// 
			// ProcedureForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pgctlParameters);
			this.Controls.Add(this.pgctlDeclarations);
			this.Controls.Add(this.pgctlSqlBody);
			this.Controls.Add(this.pgctlGeneral);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.KeepMarqueeBar = true;
			this.Name = "ProcedureForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.pgctlGeneral,
            this.pgctlParameters,
            this.pgctlDeclarations,
            this.pgctlSqlBody});
			this.ShowRefresh = false;
			this.ShowSqlPage = true;
			this.TopPanel = this.panel1;
			this.Controls.SetChildIndex(this.pgctlGeneral, 0);
			this.Controls.SetChildIndex(this.pgctlSqlBody, 0);
			this.Controls.SetChildIndex(this.pgctlDeclarations, 0);
			this.Controls.SetChildIndex(this.pgctlParameters, 0);
			this.pgctlGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxSpecificType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.modulePanel)).EndInit();
			this.modulePanel.ResumeLayout(false);
			this.modulePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.moduleTextEdit.Properties)).EndInit();
			this.panel1.ResumeLayout(false);
			this.pgctlParameters.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridParameter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewParam)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riModeCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDefaultTextEdit)).EndInit();
			this.pgctlSqlBody.ResumeLayout(false);
			this.pgctlDeclarations.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridDeclaration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDecl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
