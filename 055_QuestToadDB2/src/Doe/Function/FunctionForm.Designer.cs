namespace Quest.Toad.DB2.Doe.Function
{
    public sealed partial class FunctionForm : DB2BaseDoeForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionForm));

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
            this.schemaListControl = new SchemaListControl();
            this.label1 = new System.Windows.Forms.Label();
            this.pgctlAuthorization = new Quest.Toad.Doe.Base.DoePageControl();
            this.propertyGridAuthorization = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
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
            this.pgctlStateVariables = new Quest.Toad.Doe.Base.DoePageControl();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.addStateVarButton = new DevExpress.XtraEditors.SimpleButton();
            this.upStateVarButton = new DevExpress.XtraEditors.SimpleButton();
            this.removeStateVarButton = new DevExpress.XtraEditors.SimpleButton();
            this.downStateVarButton = new DevExpress.XtraEditors.SimpleButton();
            this.gridStateVar = new DevExpress.XtraGrid.GridControl();
            this.gridViewStateVar = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colStateVarName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStateVarType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.propertyGridStateVar = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.pgctlBody = new Quest.Toad.Doe.Base.DoePageControl();
            this.memoEdit1 = new Quest.Toad.Editor.EditorControl();
            this.pgctlReturns = new Quest.Toad.Doe.Base.DoePageControl();
            this.propertyGridScalar = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.trlCbDatatypeName = new Quest.Toad.Doe.Components.TrlComboBoxEdit();
            this.edtRetLength = new DevExpress.XtraEditors.TextEdit();
            this.cbxRetLengthUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.trlCbDatatypeSchema = new Quest.Toad.Doe.Components.TrlComboBoxEdit();
            this.lblRetLength = new System.Windows.Forms.Label();
            this.lblRetSubtype = new System.Windows.Forms.Label();
            this.lblRetSchema = new System.Windows.Forms.Label();
            this.lblRetName = new System.Windows.Forms.Label();
            this.pgctlReturnedTable = new Quest.Toad.Doe.Base.DoePageControl();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.gridReturn = new DevExpress.XtraGrid.GridControl();
            this.gridViewReturn = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnColumnSQL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.columnOrdinal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnReturnUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnReturnDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddReturn = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveReturn = new DevExpress.XtraEditors.SimpleButton();
            this.propertyGridReturn = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.colStateVarOrdinal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.pgctlGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSpecificType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modulePanel)).BeginInit();
            this.modulePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.moduleTextEdit.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            this.pgctlAuthorization.SuspendLayout();
            this.pgctlParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewParam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riModeCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDefaultTextEdit)).BeginInit();
            this.pgctlStateVariables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridStateVar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStateVar)).BeginInit();
            this.pgctlBody.SuspendLayout();
            this.pgctlReturns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlCbDatatypeName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRetLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRetLengthUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlCbDatatypeSchema.Properties)).BeginInit();
            this.pgctlReturnedTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridReturn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewReturn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);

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
            // pgctlAuthorization
            // 
            this.pgctlAuthorization.Controls.Add(this.propertyGridAuthorization);
            resources.ApplyResources(this.pgctlAuthorization, "pgctlAuthorization");
            this.pgctlAuthorization.ForeColor = System.Drawing.Color.Black;
            this.helpTopicProvider.SetHelpFile(this.pgctlAuthorization, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlAuthorization, "");
            this.pgctlAuthorization.ImageIndex = 44;
            this.pgctlAuthorization.Name = "pgctlAuthorization";
            this.pgctlAuthorization.ShowLabel = false;
            this.pgctlAuthorization.ShowPage = true;
            // 
            // propertyGridAuthorization
            // 
            resources.ApplyResources(this.propertyGridAuthorization, "propertyGridAuthorization");
            this.helpTopicProvider.SetHelpFile(this.propertyGridAuthorization, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGridAuthorization, "");

            this.propertyGridAuthorization.Name = "propertyGridAuthorization";
            this.propertyGridAuthorization.PropertySort = System.Windows.Forms.PropertySort.Categorized;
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
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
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
            this.globalImageListManager.SetGlobalImages(this.addParameterButton, null);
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
            this.globalImageListManager.SetGlobalImages(this.upParameterButton, null);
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
            this.globalImageListManager.SetGlobalImages(this.removeParameterButton, null);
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
            this.globalImageListManager.SetGlobalImages(this.downParameterButton, null);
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
            this.globalImageListManager.SetGlobalImages(this.gridViewParam, null);
            this.gridViewParam.GridControl = this.gridParameter;
            this.gridViewParam.Name = "gridViewParam";
            this.gridViewParam.OptionsView.ShowDetailButtons = false;
            this.gridViewParam.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewParam.OptionsView.ShowGroupPanel = false;
            this.gridViewParam.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.paramOrdinal, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewParam.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewParam_FocusedRowChanged);
            this.gridViewParam.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewParam_CellValueChanged);
            // 
            // paramMode
            // 
            resources.ApplyResources(this.paramMode, "paramMode");
            this.paramMode.ColumnEdit = this.riModeCombo;
            this.paramMode.FieldName = "paramMode";
            this.paramMode.Name = "paramMode";
            this.paramMode.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // riModeCombo
            // 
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
            this.paramName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // paramColumnSQL
            // 
            resources.ApplyResources(this.paramColumnSQL, "paramColumnSQL");
            this.paramColumnSQL.FieldName = "paramColumnSQL";
            this.paramColumnSQL.Name = "paramColumnSQL";
            this.paramColumnSQL.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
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
            // pgctlStateVariables
            // 
            this.pgctlStateVariables.Controls.Add(this.splitContainer3);
            resources.ApplyResources(this.pgctlStateVariables, "pgctlStateVariables");
            this.pgctlStateVariables.ForeColor = System.Drawing.Color.Black;
            this.helpTopicProvider.SetHelpFile(this.pgctlStateVariables, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlStateVariables, "");
            this.pgctlStateVariables.ImageIndex = 44;
            this.pgctlStateVariables.Name = "pgctlStateVariables";
            this.pgctlStateVariables.ShowLabel = false;
            this.pgctlStateVariables.ShowPage = true;
            // 
            // splitContainer3
            // 
            this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.helpTopicProvider.SetHelpFile(this.splitContainer3, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer3, "");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.addStateVarButton);
            this.splitContainer3.Panel1.Controls.Add(this.upStateVarButton);
            this.splitContainer3.Panel1.Controls.Add(this.removeStateVarButton);
            this.splitContainer3.Panel1.Controls.Add(this.downStateVarButton);
            this.splitContainer3.Panel1.Controls.Add(this.gridStateVar);
            this.helpTopicProvider.SetHelpFile(this.splitContainer3.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer3.Panel1, "");
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.propertyGridStateVar);
            this.helpTopicProvider.SetHelpFile(this.splitContainer3.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer3.Panel2, "");
            // 
            // addStateVarButton
            // 
            resources.ApplyResources(this.addStateVarButton, "addStateVarButton");
            this.globalImageListManager.SetGlobalImages(this.addStateVarButton, null);
            this.helpTopicProvider.SetHelpFile(this.addStateVarButton, "");
            this.helpTopicProvider.SetHelpTopic(this.addStateVarButton, "");
            this.addStateVarButton.Image = global::Quest.Toad.Properties.Resources.Add16;
            this.addStateVarButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.addStateVarButton.Name = "addStateVarButton";
            this.addStateVarButton.TabStop = false;
            this.addStateVarButton.Click += new System.EventHandler(this.addStateVarButton_Click);
            // 
            // upStateVarButton
            // 
            resources.ApplyResources(this.upStateVarButton, "upStateVarButton");
            this.globalImageListManager.SetGlobalImages(this.upStateVarButton, null);
            this.helpTopicProvider.SetHelpFile(this.upStateVarButton, "");
            this.helpTopicProvider.SetHelpTopic(this.upStateVarButton, "");
            this.upStateVarButton.Image = global::Quest.Toad.Properties.Resources.ArrowUp16;
            this.upStateVarButton.ImageIndex = 25;
            this.upStateVarButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.upStateVarButton.Name = "upStateVarButton";
            this.upStateVarButton.TabStop = false;
            this.upStateVarButton.Click += new System.EventHandler(this.upStateVarButton_Click);
            // 
            // removeStateVarButton
            // 
            resources.ApplyResources(this.removeStateVarButton, "removeStateVarButton");
            this.globalImageListManager.SetGlobalImages(this.removeStateVarButton, null);
            this.helpTopicProvider.SetHelpFile(this.removeStateVarButton, "");
            this.helpTopicProvider.SetHelpTopic(this.removeStateVarButton, "");
            this.removeStateVarButton.Image = global::Quest.Toad.Properties.Resources.Remove16;
            this.removeStateVarButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.removeStateVarButton.Name = "removeStateVarButton";
            this.removeStateVarButton.TabStop = false;
            this.removeStateVarButton.Click += new System.EventHandler(this.removeStateVarButton_Click);
            // 
            // downStateVarButton
            // 
            resources.ApplyResources(this.downStateVarButton, "downStateVarButton");
            this.globalImageListManager.SetGlobalImages(this.downStateVarButton, null);
            this.helpTopicProvider.SetHelpFile(this.downStateVarButton, "");
            this.helpTopicProvider.SetHelpTopic(this.downStateVarButton, "");
            this.downStateVarButton.Image = global::Quest.Toad.Properties.Resources.ArrowDown16;
            this.downStateVarButton.ImageIndex = 26;
            this.downStateVarButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.downStateVarButton.Name = "downStateVarButton";
            this.downStateVarButton.TabStop = false;
            this.downStateVarButton.Click += new System.EventHandler(this.downStateVarButton_Click);
            // 
            // gridStateVar
            // 
            resources.ApplyResources(this.gridStateVar, "gridStateVar");
            this.helpTopicProvider.SetHelpFile(this.gridStateVar, "");
            this.helpTopicProvider.SetHelpTopic(this.gridStateVar, "");
            this.gridStateVar.MainView = this.gridViewStateVar;
            this.gridStateVar.Name = "gridStateVar";
            this.gridStateVar.TabStop = false;
            this.gridStateVar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewStateVar});
            // 
            // gridViewStateVar
            // 
            this.gridViewStateVar.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colStateVarName,
            this.colStateVarType,
            this.colStateVarOrdinal});
            this.globalImageListManager.SetGlobalImages(this.gridViewStateVar, null);
            this.gridViewStateVar.GridControl = this.gridStateVar;
            this.gridViewStateVar.Name = "gridViewStateVar";
            this.gridViewStateVar.OptionsView.ShowDetailButtons = false;
            this.gridViewStateVar.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewStateVar.OptionsView.ShowGroupPanel = false;
            this.gridViewStateVar.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colStateVarOrdinal, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewStateVar.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewStateVar_FocusedRowChanged);
            this.gridViewStateVar.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewStateVar_CellValueChanged);
            // 
            // colStateVarName
            // 
            resources.ApplyResources(this.colStateVarName, "colStateVarName");
            this.colStateVarName.FieldName = "StateVarName";
            this.colStateVarName.Name = "colStateVarName";
            this.colStateVarName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // colStateVarType
            // 
            resources.ApplyResources(this.colStateVarType, "colStateVarType");
            this.colStateVarType.FieldName = "StateVarType";
            this.colStateVarType.Name = "colStateVarType";
            this.colStateVarType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // propertyGridStateVar
            // 
            resources.ApplyResources(this.propertyGridStateVar, "propertyGridStateVar");
            this.helpTopicProvider.SetHelpFile(this.propertyGridStateVar, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGridStateVar, "");
            this.propertyGridStateVar.Name = "propertyGridStateVar";
            this.propertyGridStateVar.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridStateVar.Enter += new System.EventHandler(this.propertyGridStateVar_Enter);
            // 
            // pgctlBody
            // 
            this.pgctlBody.Controls.Add(this.memoEdit1);
            resources.ApplyResources(this.pgctlBody, "pgctlBody");
            this.pgctlBody.ForeColor = System.Drawing.Color.Black;
            this.helpTopicProvider.SetHelpFile(this.pgctlBody, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlBody, "");
            this.pgctlBody.ImageIndex = 44;
            this.pgctlBody.Name = "pgctlBody";
            this.pgctlBody.ShowLabel = false;
            this.pgctlBody.ShowPage = true;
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
            this.memoEdit1.ReplaceContentOnFileDrop = false;
            this.memoEdit1.UseGlobalSettings = false;

            // 
            // pgctlReturns
            // 
            this.pgctlReturns.Controls.Add(this.propertyGridScalar);
            resources.ApplyResources(this.pgctlReturns, "pgctlReturns");
            this.helpTopicProvider.SetHelpFile(this.pgctlReturns, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlReturns, "");
            this.pgctlReturns.ImageIndex = 44;
            this.pgctlReturns.Name = "pgctlReturns";
            this.pgctlReturns.ShowLabel = false;
            this.pgctlReturns.ShowPage = true;
            // 
            // propertyGridScalar
            // 
            resources.ApplyResources(this.propertyGridScalar, "propertyGridScalar");
            this.helpTopicProvider.SetHelpFile(this.propertyGridScalar, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGridScalar, "");
            this.propertyGridScalar.Name = "propertyGridScalar";
            this.propertyGridScalar.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            // 
            // trlCbDatatypeName
            // 
            this.trlCbDatatypeName.DisplayType = Quest.Toad.GlobalizedProperties.TrlDisplayType.NameOnly;
            this.helpTopicProvider.SetHelpFile(this.trlCbDatatypeName, "");
            this.helpTopicProvider.SetHelpTopic(this.trlCbDatatypeName, "");
            this.trlCbDatatypeName.IsPreExistedSelect = false;
            this.trlCbDatatypeName.LocalFilterinfo = null;
            resources.ApplyResources(this.trlCbDatatypeName, "trlCbDatatypeName");
            this.trlCbDatatypeName.Name = "trlCbDatatypeName";
            this.trlCbDatatypeName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trlCbDatatypeName.Properties.Buttons"))))});
            this.trlCbDatatypeName.ShowClearButton = false;
            this.trlCbDatatypeName.ShowRestrict = true;
            // 
            // edtRetLength
            // 
            this.helpTopicProvider.SetHelpFile(this.edtRetLength, "");
            this.helpTopicProvider.SetHelpTopic(this.edtRetLength, "");
            resources.ApplyResources(this.edtRetLength, "edtRetLength");
            this.edtRetLength.Name = "edtRetLength";
            this.edtRetLength.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // cbxRetLengthUnit
            // 
            this.helpTopicProvider.SetHelpFile(this.cbxRetLengthUnit, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxRetLengthUnit, "");
            resources.ApplyResources(this.cbxRetLengthUnit, "cbxRetLengthUnit");
            this.cbxRetLengthUnit.Name = "cbxRetLengthUnit";
            this.cbxRetLengthUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxRetLengthUnit.Properties.Buttons"))))});
            this.cbxRetLengthUnit.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxRetLengthUnit.Properties.Items"),
            resources.GetString("cbxRetLengthUnit.Properties.Items1"),
            resources.GetString("cbxRetLengthUnit.Properties.Items2"),
            resources.GetString("cbxRetLengthUnit.Properties.Items3")});
            this.cbxRetLengthUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

            // 
            // trlCbDatatypeSchema
            // 
            this.trlCbDatatypeSchema.DisplayType = Quest.Toad.GlobalizedProperties.TrlDisplayType.NameOnly;
            this.helpTopicProvider.SetHelpFile(this.trlCbDatatypeSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.trlCbDatatypeSchema, "");
            this.trlCbDatatypeSchema.IsPreExistedSelect = false;
            this.trlCbDatatypeSchema.LocalFilterinfo = null;
            resources.ApplyResources(this.trlCbDatatypeSchema, "trlCbDatatypeSchema");
            this.trlCbDatatypeSchema.Name = "trlCbDatatypeSchema";
            this.trlCbDatatypeSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trlCbDatatypeSchema.Properties.Buttons"))))});
            this.trlCbDatatypeSchema.ShowClearButton = false;
            this.trlCbDatatypeSchema.ShowRestrict = true;
            // 
            // lblRetLength
            // 
            this.helpTopicProvider.SetHelpFile(this.lblRetLength, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetLength, "");
            resources.ApplyResources(this.lblRetLength, "lblRetLength");
            this.lblRetLength.Name = "lblRetLength";
            // 
            // lblRetSubtype
            // 
            this.helpTopicProvider.SetHelpFile(this.lblRetSubtype, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetSubtype, "");
            resources.ApplyResources(this.lblRetSubtype, "lblRetSubtype");
            this.lblRetSubtype.Name = "lblRetSubtype";
            // 
            // lblRetSchema
            // 
            this.helpTopicProvider.SetHelpFile(this.lblRetSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetSchema, "");
            resources.ApplyResources(this.lblRetSchema, "lblRetSchema");
            this.lblRetSchema.Name = "lblRetSchema";
            // 
            // lblRetName
            // 
            this.helpTopicProvider.SetHelpFile(this.lblRetName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetName, "");
            resources.ApplyResources(this.lblRetName, "lblRetName");
            this.lblRetName.Name = "lblRetName";
            // 
            // pgctlReturnedTable
            // 
            this.pgctlReturnedTable.Controls.Add(this.splitContainer2);
            resources.ApplyResources(this.pgctlReturnedTable, "pgctlReturnedTable");
            this.helpTopicProvider.SetHelpFile(this.pgctlReturnedTable, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlReturnedTable, "");
            this.pgctlReturnedTable.ImageIndex = 44;
            this.pgctlReturnedTable.Name = "pgctlReturnedTable";
            this.pgctlReturnedTable.ShowLabel = false;
            this.pgctlReturnedTable.ShowPage = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.helpTopicProvider.SetHelpFile(this.splitContainer2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer2, "");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.gridReturn);
            this.splitContainer2.Panel1.Controls.Add(this.btnReturnUp);
            this.splitContainer2.Panel1.Controls.Add(this.btnReturnDown);
            this.splitContainer2.Panel1.Controls.Add(this.btnAddReturn);
            this.splitContainer2.Panel1.Controls.Add(this.btnRemoveReturn);
            this.helpTopicProvider.SetHelpFile(this.splitContainer2.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer2.Panel1, "");
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.propertyGridReturn);
            this.helpTopicProvider.SetHelpFile(this.splitContainer2.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer2.Panel2, "");
            // 
            // gridReturn
            // 
            resources.ApplyResources(this.gridReturn, "gridReturn");
            this.helpTopicProvider.SetHelpFile(this.gridReturn, "");
            this.helpTopicProvider.SetHelpTopic(this.gridReturn, "");
            this.gridReturn.MainView = this.gridViewReturn;
            this.gridReturn.Name = "gridReturn";
            this.gridReturn.TabStop = false;
            this.gridReturn.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewReturn});
            // 
            // gridViewReturn
            // 
            this.gridViewReturn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnName,
            this.columnColumnSQL,
            this.columnOrdinal});
            this.globalImageListManager.SetGlobalImages(this.gridViewReturn, null);
            this.gridViewReturn.GridControl = this.gridReturn;
            this.gridViewReturn.Name = "gridViewReturn";
            this.gridViewReturn.OptionsView.ShowDetailButtons = false;
            this.gridViewReturn.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewReturn.OptionsView.ShowGroupPanel = false;
            this.gridViewReturn.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.columnOrdinal, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewReturn.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewReturn_FocusedRowChanged);
            this.gridViewReturn.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewReturn_CellValueChanged);
            // 
            // columnName
            // 
            resources.ApplyResources(this.columnName, "columnName");
            this.columnName.FieldName = "columnName";
            this.columnName.Name = "columnName";
            this.columnName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // columnColumnSQL
            // 
            resources.ApplyResources(this.columnColumnSQL, "columnColumnSQL");
            this.columnColumnSQL.FieldName = "columnColumnSQL";
            this.columnColumnSQL.Name = "columnColumnSQL";
            this.columnColumnSQL.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // columnOrdinal
            // 
            resources.ApplyResources(this.columnOrdinal, "columnOrdinal");
            this.columnOrdinal.FieldName = "columnOrdinal";
            this.columnOrdinal.Name = "columnOrdinal";
            this.columnOrdinal.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // btnReturnUp
            // 
            resources.ApplyResources(this.btnReturnUp, "btnReturnUp");
            this.globalImageListManager.SetGlobalImages(this.btnReturnUp, null);
            this.helpTopicProvider.SetHelpFile(this.btnReturnUp, "");
            this.helpTopicProvider.SetHelpTopic(this.btnReturnUp, "");
            this.btnReturnUp.Image = global::Quest.Toad.Properties.Resources.ArrowUp16;
            this.btnReturnUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnReturnUp.Name = "btnReturnUp";
            this.btnReturnUp.TabStop = false;
            this.btnReturnUp.Click += new System.EventHandler(this.btnReturnUp_Click);
            // 
            // btnReturnDown
            // 
            resources.ApplyResources(this.btnReturnDown, "btnReturnDown");
            this.globalImageListManager.SetGlobalImages(this.btnReturnDown, null);
            this.helpTopicProvider.SetHelpFile(this.btnReturnDown, "");
            this.helpTopicProvider.SetHelpTopic(this.btnReturnDown, "");
            this.btnReturnDown.Image = global::Quest.Toad.Properties.Resources.ArrowDown16;
            this.btnReturnDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnReturnDown.Name = "btnReturnDown";
            this.btnReturnDown.TabStop = false;
            this.btnReturnDown.Click += new System.EventHandler(this.btnReturnDown_Click);
            // 
            // btnAddReturn
            // 
            resources.ApplyResources(this.btnAddReturn, "btnAddReturn");
            this.globalImageListManager.SetGlobalImages(this.btnAddReturn, null);
            this.helpTopicProvider.SetHelpFile(this.btnAddReturn, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAddReturn, "");
            this.btnAddReturn.Image = global::Quest.Toad.Properties.Resources.Add16;
            this.btnAddReturn.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnAddReturn.Name = "btnAddReturn";
            this.btnAddReturn.TabStop = false;
            this.btnAddReturn.Click += new System.EventHandler(this.btnAddReturn_Click);
            // 
            // btnRemoveReturn
            // 
            resources.ApplyResources(this.btnRemoveReturn, "btnRemoveReturn");
            this.globalImageListManager.SetGlobalImages(this.btnRemoveReturn, null);
            this.helpTopicProvider.SetHelpFile(this.btnRemoveReturn, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemoveReturn, "");
            this.btnRemoveReturn.Image = global::Quest.Toad.Properties.Resources.Remove16;
            this.btnRemoveReturn.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnRemoveReturn.Name = "btnRemoveReturn";
            this.btnRemoveReturn.TabStop = false;
            this.btnRemoveReturn.Click += new System.EventHandler(this.btnRemoveReturn_Click);
            // 
            // propertyGridReturn
            // 
            resources.ApplyResources(this.propertyGridReturn, "propertyGridReturn");
            this.helpTopicProvider.SetHelpFile(this.propertyGridReturn, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGridReturn, "");
            this.propertyGridReturn.Name = "propertyGridReturn";
            this.propertyGridReturn.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridReturn.Enter += new System.EventHandler(this.propertyGridReturn_Enter);
            // 
            // colStateVarOrdinal
            // 
            resources.ApplyResources(this.colStateVarOrdinal, "colStateVarOrdinal");
            this.colStateVarOrdinal.FieldName = "StateVarOrdinal";
            this.colStateVarOrdinal.Name = "colStateVarOrdinal";
            // 
            // FunctionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pgctlStateVariables);
            this.Controls.Add(this.pgctlParameters);
            this.Controls.Add(this.pgctlReturnedTable);
            this.Controls.Add(this.pgctlBody);
            this.Controls.Add(this.pgctlReturns);
            this.Controls.Add(this.pgctlAuthorization);
            this.Controls.Add(this.pgctlGeneral);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.KeepMarqueeBar = true;
            this.Name = "FunctionForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] { 
            this.pgctlGeneral, 
            this.pgctlParameters, 
            this.pgctlStateVariables, 
            this.pgctlAuthorization, 
            this.pgctlReturns, 
            this.pgctlReturnedTable, 
            this.pgctlBody});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.TopPanel = this.panel1;
            this.Controls.SetChildIndex(this.pgctlGeneral, 0);
            this.Controls.SetChildIndex(this.pgctlAuthorization, 0);
            this.Controls.SetChildIndex(this.pgctlReturns, 0);
            this.Controls.SetChildIndex(this.pgctlBody, 0);
            this.Controls.SetChildIndex(this.pgctlReturnedTable, 0);
            this.Controls.SetChildIndex(this.pgctlParameters, 0);
            this.Controls.SetChildIndex(this.pgctlStateVariables, 0);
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
            this.pgctlAuthorization.ResumeLayout(false);
            this.pgctlParameters.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewParam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riModeCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDefaultTextEdit)).EndInit();
            this.pgctlStateVariables.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridStateVar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStateVar)).EndInit();
            this.pgctlBody.ResumeLayout(false);
            this.pgctlReturns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trlCbDatatypeName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRetLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRetLengthUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlCbDatatypeSchema.Properties)).EndInit();
            this.pgctlReturnedTable.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridReturn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewReturn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
