namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    partial class SubroutineZOSEditorForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubroutineZOSEditorForm));
            System.Windows.Forms.Label lblCastDatatype;
            this.doePageControl1 = new Quest.Toad.Doe.Base.DoePageControl();
            this.ParameterPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbxSpecificType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblSpecificType = new System.Windows.Forms.Label();
            this.lblSchema = new System.Windows.Forms.Label();
            this.schemaListControl = new Quest.Toad.DB2.Doe.SchemaListControl();
            this.lblName = new System.Windows.Forms.Label();
            this.edtSubroutineName = new DevExpress.XtraEditors.TextEdit();
            this.ParmPageControl = new Quest.Toad.Doe.Base.DoePageControl();
            this.parmSplitContainer = new System.Windows.Forms.SplitContainer();
            this.parmList = new Quest.Toad.TreeList.ToadTreeList();
            this.parmDirection = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemDirection = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.parmName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.parmType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.addParameterButton = new DevExpress.XtraEditors.SimpleButton();
            this.downParameterButton = new DevExpress.XtraEditors.SimpleButton();
            this.upParameterButton = new DevExpress.XtraEditors.SimpleButton();
            this.removeParameterButton = new DevExpress.XtraEditors.SimpleButton();
            this.parmPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.ColumnPageControl = new Quest.Toad.Doe.Base.DoePageControl();
            this.columnSplitContainer = new System.Windows.Forms.SplitContainer();
            this.columnList = new Quest.Toad.TreeList.ToadTreeList();
            this.columnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.columnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.addColumnButton = new DevExpress.XtraEditors.SimpleButton();
            this.columnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.removeColumnButton = new DevExpress.XtraEditors.SimpleButton();
            this.columnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.columnPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.ReturnsPageControl = new Quest.Toad.Doe.Base.DoePageControl();
            this.castFromGroup = new DevExpress.XtraEditors.GroupControl();
            this.spnCastScale = new Quest.Toad.Controls.ToadSpinEdit();
            this.spnCastLength = new Quest.Toad.Controls.ToadSpinEdit();
            this.cbxCastCCSID = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblCastCCSID = new System.Windows.Forms.Label();
            this.cbxCastSubtype = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblCastSubtype = new System.Windows.Forms.Label();
            this.lblCastScale = new System.Windows.Forms.Label();
            this.cbxCastLengthUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbxCastDatatype = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblCastLength = new System.Windows.Forms.Label();
            this.returnsGroup = new DevExpress.XtraEditors.GroupControl();
            this.ckbRetCast = new DevExpress.XtraEditors.CheckEdit();
            this.ckbRetLocator = new DevExpress.XtraEditors.CheckEdit();
            this.lblRetCast = new System.Windows.Forms.Label();
            this.lblRetLocator = new System.Windows.Forms.Label();
            this.cbxRetCCSID = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblRetCCSID = new System.Windows.Forms.Label();
            this.lblRetScale = new System.Windows.Forms.Label();
            this.lblRetDatatype = new System.Windows.Forms.Label();
            this.cbxRetDatatype = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbxRetLengthUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.spnRetScale = new Quest.Toad.Controls.ToadSpinEdit();
            this.cbxRetSubtype = new DevExpress.XtraEditors.ComboBoxEdit();
            this.trlCbDatatypeName = new Quest.Toad.Doe.Components.TrlComboBoxEdit();
            this.lblRetLength = new System.Windows.Forms.Label();
            this.lblRetSchema = new System.Windows.Forms.Label();
            this.spnRetLength = new Quest.Toad.Controls.ToadSpinEdit();
            this.trlCbDatatypeSchema = new Quest.Toad.Doe.Components.TrlComboBoxEdit();
            this.lblRetSubtype = new System.Windows.Forms.Label();
            this.lblRetName = new System.Windows.Forms.Label();
            this.BodyPageControl = new Quest.Toad.Doe.Base.DoePageControl();
            this.bodyEditorControl = new Quest.Toad.Editor.EditorControl();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.BuildPageControl = new Quest.Toad.Doe.Base.DoePageControl();
            this.buildPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            lblCastDatatype = new System.Windows.Forms.Label();
            this.doePageControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSpecificType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubroutineName.Properties)).BeginInit();
            this.ParmPageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.parmSplitContainer)).BeginInit();
            this.parmSplitContainer.Panel1.SuspendLayout();
            this.parmSplitContainer.Panel2.SuspendLayout();
            this.parmSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.parmList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDirection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.ColumnPageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columnSplitContainer)).BeginInit();
            this.columnSplitContainer.Panel1.SuspendLayout();
            this.columnSplitContainer.Panel2.SuspendLayout();
            this.columnSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columnList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.ReturnsPageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.castFromGroup)).BeginInit();
            this.castFromGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnCastScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnCastLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCastCCSID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCastSubtype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCastLengthUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCastDatatype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.returnsGroup)).BeginInit();
            this.returnsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckbRetCast.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckbRetLocator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRetCCSID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRetDatatype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRetLengthUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRetScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRetSubtype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlCbDatatypeName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRetLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlCbDatatypeSchema.Properties)).BeginInit();
            this.BodyPageControl.SuspendLayout();
            this.BuildPageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, ((string[])(null)));
            // 
            // lblRetCCSID
            // 
            this.globalImageListManager.SetGlobalImages(this.lblRetCCSID, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblRetCCSID, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetCCSID, "");
            resources.ApplyResources(this.lblRetCCSID, "lblRetCCSID");
            this.lblRetCCSID.Name = "lblRetCCSID";
            // 
            // lblCastDatatype
            // 
            this.globalImageListManager.SetGlobalImages(lblCastDatatype, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(lblCastDatatype, "");
            this.helpTopicProvider.SetHelpTopic(lblCastDatatype, "");
            resources.ApplyResources(lblCastDatatype, "lblCastDatatype");
            lblCastDatatype.Name = "lblCastDatatype";
            // 
            // doePageControl1
            // 
            this.doePageControl1.Controls.Add(this.ParameterPropertyGrid);
            this.doePageControl1.Controls.Add(this.panel1);
            resources.ApplyResources(this.doePageControl1, "doePageControl1");
            this.helpTopicProvider.SetHelpFile(this.doePageControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl1, "");
            this.doePageControl1.ImageIndex = 44;
            this.doePageControl1.Name = "doePageControl1";
            this.doePageControl1.ShowLabel = false;
            this.doePageControl1.ShowPage = true;
            // 
            // ParameterPropertyGrid
            // 
            resources.ApplyResources(this.ParameterPropertyGrid, "ParameterPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.ParameterPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.ParameterPropertyGrid, "");
            this.ParameterPropertyGrid.Name = "ParameterPropertyGrid";
            this.ParameterPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.ParameterPropertyGrid.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbxSpecificType);
            this.panel1.Controls.Add(this.lblSpecificType);
            this.panel1.Controls.Add(this.lblSchema);
            this.panel1.Controls.Add(this.schemaListControl);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.edtSubroutineName);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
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
            this.cbxSpecificType.SelectedValueChanged += new System.EventHandler(this.cbxSpecificType_SpecificTypeChanged);
            // 
            // lblSpecificType
            // 
            resources.ApplyResources(this.lblSpecificType, "lblSpecificType");
            this.globalImageListManager.SetGlobalImages(this.lblSpecificType, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblSpecificType, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSpecificType, "");
            this.lblSpecificType.Name = "lblSpecificType";
            // 
            // lblSchema
            // 
            resources.ApplyResources(this.lblSchema, "lblSchema");
            this.globalImageListManager.SetGlobalImages(this.lblSchema, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSchema, "");
            this.lblSchema.Name = "lblSchema";
            // 
            // schemaListControl
            // 
            resources.ApplyResources(this.schemaListControl, "schemaListControl");
            this.schemaListControl.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.schemaListControl, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaListControl, "");
            this.schemaListControl.Name = "schemaListControl";
            this.schemaListControl.SchemaName = "";
            this.schemaListControl.TabStop = false;
            this.schemaListControl.SchemaChanged += new System.EventHandler(this.schemaListControl_SchemaChanged);
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.globalImageListManager.SetGlobalImages(this.lblName, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblName, "");
            this.lblName.Name = "lblName";
            // 
            // edtSubroutineName
            // 
            resources.ApplyResources(this.edtSubroutineName, "edtSubroutineName");
            this.helpTopicProvider.SetHelpFile(this.edtSubroutineName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtSubroutineName, "");
            this.edtSubroutineName.Name = "edtSubroutineName";
            this.edtSubroutineName.EditValueChanged += new System.EventHandler(this.edtSubroutineName_TextChanged);
            // 
            // ParmPageControl
            // 
            this.ParmPageControl.Controls.Add(this.parmSplitContainer);
            resources.ApplyResources(this.ParmPageControl, "ParmPageControl");
            this.helpTopicProvider.SetHelpFile(this.ParmPageControl, "");
            this.helpTopicProvider.SetHelpTopic(this.ParmPageControl, "");
            this.ParmPageControl.ImageIndex = 44;
            this.ParmPageControl.Name = "ParmPageControl";
            this.ParmPageControl.ShowLabel = false;
            this.ParmPageControl.ShowPage = true;
            // 
            // parmSplitContainer
            // 
            resources.ApplyResources(this.parmSplitContainer, "parmSplitContainer");
            this.helpTopicProvider.SetHelpFile(this.parmSplitContainer, "");
            this.helpTopicProvider.SetHelpTopic(this.parmSplitContainer, "");
            this.parmSplitContainer.Name = "parmSplitContainer";
            // 
            // parmSplitContainer.Panel1
            // 
            this.parmSplitContainer.Panel1.Controls.Add(this.parmList);
            this.parmSplitContainer.Panel1.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this.parmSplitContainer.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.parmSplitContainer.Panel1, "");
            // 
            // parmSplitContainer.Panel2
            // 
            this.parmSplitContainer.Panel2.Controls.Add(this.parmPropertyGrid);
            this.helpTopicProvider.SetHelpFile(this.parmSplitContainer.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.parmSplitContainer.Panel2, "");
            // 
            // parmList
            // 
            this.parmList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.parmDirection,
            this.parmName,
            this.parmType});
            this.parmList.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            resources.ApplyResources(this.parmList, "parmList");
            this.globalImageListManager.SetGlobalImages(this.parmList, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.parmList, "");
            this.helpTopicProvider.SetHelpTopic(this.parmList, "");
            this.parmList.Name = "parmList";
            this.parmList.OptionsBehavior.AllowIncrementalSearch = true;
            this.parmList.OptionsBehavior.AutoNodeHeight = false;
            this.parmList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.parmList.OptionsView.ShowIndicator = false;
            this.parmList.OptionsView.ShowRoot = false;
            this.parmList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDirection});
            this.parmList.TabStop = false;
            this.parmList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.parmList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.parmList_FocusedNodeChanged);
            this.parmList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.parmList_CellValueChanged);
            // 
            // parmDirection
            // 
            resources.ApplyResources(this.parmDirection, "parmDirection");
            this.parmDirection.ColumnEdit = this.repositoryItemDirection;
            this.parmDirection.FieldName = "Direction";
            this.parmDirection.Name = "parmDirection";
            this.parmDirection.OptionsColumn.AllowSort = false;
            // 
            // repositoryItemDirection
            // 
            resources.ApplyResources(this.repositoryItemDirection, "repositoryItemDirection");
            this.repositoryItemDirection.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDirection.Buttons"))))});
            this.repositoryItemDirection.Name = "repositoryItemDirection";
            this.repositoryItemDirection.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // parmName
            // 
            resources.ApplyResources(this.parmName, "parmName");
            this.parmName.FieldName = "Name";
            this.parmName.Name = "parmName";
            this.parmName.OptionsColumn.AllowSort = false;
            // 
            // parmType
            // 
            resources.ApplyResources(this.parmType, "parmType");
            this.parmType.FieldName = "Type";
            this.parmType.Name = "parmType";
            this.parmType.OptionsColumn.AllowSort = false;
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.addParameterButton);
            this.panelControl1.Controls.Add(this.downParameterButton);
            this.panelControl1.Controls.Add(this.upParameterButton);
            this.panelControl1.Controls.Add(this.removeParameterButton);
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // addParameterButton
            // 
            resources.ApplyResources(this.addParameterButton, "addParameterButton");
            this.globalImageListManager.SetGlobalImages(this.addParameterButton, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.addParameterButton, "");
            this.helpTopicProvider.SetHelpTopic(this.addParameterButton, "");
            this.addParameterButton.Image = global::Quest.Toad.Properties.Resources.Add16;
            this.addParameterButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.addParameterButton.Name = "addParameterButton";
            this.addParameterButton.TabStop = false;
            this.addParameterButton.Click += new System.EventHandler(this.addParmButton_Click);
            // 
            // downParameterButton
            // 
            resources.ApplyResources(this.downParameterButton, "downParameterButton");
            this.globalImageListManager.SetGlobalImages(this.downParameterButton, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.downParameterButton, "");
            this.helpTopicProvider.SetHelpTopic(this.downParameterButton, "");
            this.downParameterButton.Image = global::Quest.Toad.Properties.Resources.ArrowDown16;
            this.downParameterButton.ImageIndex = 26;
            this.downParameterButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.downParameterButton.Name = "downParameterButton";
            this.downParameterButton.TabStop = false;
            this.downParameterButton.Click += new System.EventHandler(this.parmMoveDown_Click);
            // 
            // upParameterButton
            // 
            resources.ApplyResources(this.upParameterButton, "upParameterButton");
            this.globalImageListManager.SetGlobalImages(this.upParameterButton, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.upParameterButton, "");
            this.helpTopicProvider.SetHelpTopic(this.upParameterButton, "");
            this.upParameterButton.Image = global::Quest.Toad.Properties.Resources.ArrowUp16;
            this.upParameterButton.ImageIndex = 25;
            this.upParameterButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.upParameterButton.Name = "upParameterButton";
            this.upParameterButton.TabStop = false;
            this.upParameterButton.Click += new System.EventHandler(this.parmMoveUp_Click);
            // 
            // removeParameterButton
            // 
            resources.ApplyResources(this.removeParameterButton, "removeParameterButton");
            this.globalImageListManager.SetGlobalImages(this.removeParameterButton, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.removeParameterButton, "");
            this.helpTopicProvider.SetHelpTopic(this.removeParameterButton, "");
            this.removeParameterButton.Image = global::Quest.Toad.Properties.Resources.Remove16;
            this.removeParameterButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.removeParameterButton.Name = "removeParameterButton";
            this.removeParameterButton.TabStop = false;
            this.removeParameterButton.Click += new System.EventHandler(this.removeParmButton_Click);
            // 
            // parmPropertyGrid
            // 
            resources.ApplyResources(this.parmPropertyGrid, "parmPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.parmPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.parmPropertyGrid, "");
            this.parmPropertyGrid.Name = "parmPropertyGrid";
            this.parmPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.parmPropertyGrid.TabStop = false;
            // 
            // ColumnPageControl
            // 
            this.ColumnPageControl.Controls.Add(this.columnSplitContainer);
            resources.ApplyResources(this.ColumnPageControl, "ColumnPageControl");
            this.helpTopicProvider.SetHelpFile(this.ColumnPageControl, "");
            this.helpTopicProvider.SetHelpTopic(this.ColumnPageControl, "");
            this.ColumnPageControl.ImageIndex = 44;
            this.ColumnPageControl.Name = "ColumnPageControl";
            this.ColumnPageControl.ShowLabel = false;
            this.ColumnPageControl.ShowPage = true;
            // 
            // columnSplitContainer
            // 
            resources.ApplyResources(this.columnSplitContainer, "columnSplitContainer");
            this.helpTopicProvider.SetHelpFile(this.columnSplitContainer, "");
            this.helpTopicProvider.SetHelpTopic(this.columnSplitContainer, "");
            this.columnSplitContainer.Name = "columnSplitContainer";
            // 
            // columnSplitContainer.Panel1
            // 
            this.columnSplitContainer.Panel1.Controls.Add(this.columnList);
            this.columnSplitContainer.Panel1.Controls.Add(this.panelControl2);
            this.helpTopicProvider.SetHelpFile(this.columnSplitContainer.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.columnSplitContainer.Panel1, "");
            // 
            // columnSplitContainer.Panel2
            // 
            this.columnSplitContainer.Panel2.Controls.Add(this.columnPropertyGrid);
            this.helpTopicProvider.SetHelpFile(this.columnSplitContainer.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.columnSplitContainer.Panel2, "");
            // 
            // columnList
            // 
            this.columnList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.columnName,
            this.columnType});
            this.columnList.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            resources.ApplyResources(this.columnList, "columnList");
            this.globalImageListManager.SetGlobalImages(this.columnList, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.columnList, "");
            this.helpTopicProvider.SetHelpTopic(this.columnList, "");
            this.columnList.Name = "columnList";
            this.columnList.OptionsBehavior.AllowIncrementalSearch = true;
            this.columnList.OptionsBehavior.AutoNodeHeight = false;
            this.columnList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.columnList.OptionsView.ShowIndicator = false;
            this.columnList.OptionsView.ShowRoot = false;
            this.columnList.TabStop = false;
            this.columnList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.columnList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.columnList_FocusedNodeChanged);
            this.columnList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.columnList_CellValueChanged);
            // 
            // columnName
            // 
            resources.ApplyResources(this.columnName, "columnName");
            this.columnName.FieldName = "Name";
            this.columnName.Name = "columnName";
            this.columnName.OptionsColumn.AllowSort = false;
            // 
            // columnType
            // 
            resources.ApplyResources(this.columnType, "columnType");
            this.columnType.FieldName = "Type";
            this.columnType.Name = "columnType";
            this.columnType.OptionsColumn.AllowSort = false;
            // 
            // panelControl2
            // 
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.addColumnButton);
            this.panelControl2.Controls.Add(this.columnMoveDown);
            this.panelControl2.Controls.Add(this.removeColumnButton);
            this.panelControl2.Controls.Add(this.columnMoveUp);
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
            // 
            // addColumnButton
            // 
            resources.ApplyResources(this.addColumnButton, "addColumnButton");
            this.globalImageListManager.SetGlobalImages(this.addColumnButton, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.addColumnButton, "");
            this.helpTopicProvider.SetHelpTopic(this.addColumnButton, "");
            this.addColumnButton.Image = global::Quest.Toad.Properties.Resources.Add16;
            this.addColumnButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.addColumnButton.Name = "addColumnButton";
            this.addColumnButton.TabStop = false;
            this.addColumnButton.Click += new System.EventHandler(this.addColumnButton_Click);
            // 
            // columnMoveDown
            // 
            resources.ApplyResources(this.columnMoveDown, "columnMoveDown");
            this.globalImageListManager.SetGlobalImages(this.columnMoveDown, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.columnMoveDown, "");
            this.helpTopicProvider.SetHelpTopic(this.columnMoveDown, "");
            this.columnMoveDown.Image = global::Quest.Toad.Properties.Resources.ArrowDown16;
            this.columnMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.columnMoveDown.Name = "columnMoveDown";
            this.columnMoveDown.TabStop = false;
            this.columnMoveDown.Click += new System.EventHandler(this.columnMoveDown_Click);
            // 
            // removeColumnButton
            // 
            resources.ApplyResources(this.removeColumnButton, "removeColumnButton");
            this.globalImageListManager.SetGlobalImages(this.removeColumnButton, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.removeColumnButton, "");
            this.helpTopicProvider.SetHelpTopic(this.removeColumnButton, "");
            this.removeColumnButton.Image = global::Quest.Toad.Properties.Resources.Remove16;
            this.removeColumnButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.removeColumnButton.Name = "removeColumnButton";
            this.removeColumnButton.TabStop = false;
            this.removeColumnButton.Click += new System.EventHandler(this.removeColumnButton_Click);
            // 
            // columnMoveUp
            // 
            resources.ApplyResources(this.columnMoveUp, "columnMoveUp");
            this.globalImageListManager.SetGlobalImages(this.columnMoveUp, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.columnMoveUp, "");
            this.helpTopicProvider.SetHelpTopic(this.columnMoveUp, "");
            this.columnMoveUp.Image = global::Quest.Toad.Properties.Resources.ArrowUp16;
            this.columnMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.columnMoveUp.Name = "columnMoveUp";
            this.columnMoveUp.TabStop = false;
            this.columnMoveUp.ToolTipController = this.toolTip;
            this.columnMoveUp.Click += new System.EventHandler(this.columnMoveUp_Click);
            // 
            // columnPropertyGrid
            // 
            resources.ApplyResources(this.columnPropertyGrid, "columnPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.columnPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.columnPropertyGrid, "");
            this.columnPropertyGrid.Name = "columnPropertyGrid";
            this.columnPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.columnPropertyGrid.TabStop = false;
            // 
            // ReturnsPageControl
            // 
            this.ReturnsPageControl.Controls.Add(this.castFromGroup);
            this.ReturnsPageControl.Controls.Add(this.returnsGroup);
            resources.ApplyResources(this.ReturnsPageControl, "ReturnsPageControl");
            this.helpTopicProvider.SetHelpFile(this.ReturnsPageControl, "");
            this.helpTopicProvider.SetHelpTopic(this.ReturnsPageControl, "");
            this.ReturnsPageControl.ImageIndex = 44;
            this.ReturnsPageControl.Name = "ReturnsPageControl";
            this.ReturnsPageControl.ShowLabel = false;
            this.ReturnsPageControl.ShowPage = true;
            this.ReturnsPageControl.Leave += new System.EventHandler(this.returns_Leave);
            // 
            // castFromGroup
            // 
            this.castFromGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.castFromGroup.CaptionLocation = DevExpress.Utils.Locations.Right;
            this.castFromGroup.Controls.Add(this.spnCastScale);
            this.castFromGroup.Controls.Add(this.spnCastLength);
            this.castFromGroup.Controls.Add(this.cbxCastCCSID);
            this.castFromGroup.Controls.Add(this.lblCastCCSID);
            this.castFromGroup.Controls.Add(this.cbxCastSubtype);
            this.castFromGroup.Controls.Add(this.lblCastSubtype);
            this.castFromGroup.Controls.Add(this.lblCastScale);
            this.castFromGroup.Controls.Add(this.cbxCastLengthUnit);
            this.castFromGroup.Controls.Add(lblCastDatatype);
            this.castFromGroup.Controls.Add(this.cbxCastDatatype);
            this.castFromGroup.Controls.Add(this.lblCastLength);
            this.helpTopicProvider.SetHelpFile(this.castFromGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.castFromGroup, "");
            resources.ApplyResources(this.castFromGroup, "castFromGroup");
            this.castFromGroup.Name = "castFromGroup";
            // 
            // spnCastScale
            // 
            resources.ApplyResources(this.spnCastScale, "spnCastScale");
            this.helpTopicProvider.SetHelpFile(this.spnCastScale, "");
            this.helpTopicProvider.SetHelpTopic(this.spnCastScale, "");
            this.spnCastScale.Name = "spnCastScale";
            this.spnCastScale.Properties.Appearance.Options.UseTextOptions = true;
            this.spnCastScale.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.spnCastScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnCastScale.Properties.IsFloatValue = false;
            this.spnCastScale.Properties.Mask.EditMask = resources.GetString("spnCastScale.Properties.Mask.EditMask");
            this.spnCastScale.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spnCastScale.Properties.Mask.MaskType")));
            this.spnCastScale.Properties.MaxLength = 2;
            this.spnCastScale.Properties.MaxValue = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.spnCastScale.SelectAllOnFocus = true;
            // 
            // spnCastLength
            // 
            resources.ApplyResources(this.spnCastLength, "spnCastLength");
            this.helpTopicProvider.SetHelpFile(this.spnCastLength, "");
            this.helpTopicProvider.SetHelpTopic(this.spnCastLength, "");
            this.spnCastLength.Name = "spnCastLength";
            this.spnCastLength.Properties.Appearance.Options.UseTextOptions = true;
            this.spnCastLength.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.spnCastLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnCastLength.Properties.IsFloatValue = false;
            this.spnCastLength.Properties.Mask.EditMask = resources.GetString("spnCastLength.Properties.Mask.EditMask");
            this.spnCastLength.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spnCastLength.Properties.Mask.MaskType")));
            this.spnCastLength.Properties.MaxLength = 10;
            this.spnCastLength.Properties.MaxValue = new decimal(new int[] {
            int.MaxValue,
            0,
            0,
            0});
            this.spnCastLength.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spnCastLength.SelectAllOnFocus = true;
            this.spnCastLength.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.SpinEdit_Spin);
            this.spnCastLength.EditValueChanged += new System.EventHandler(this.SpinEdit_EditValueChanged);
            // 
            // cbxCastCCSID
            // 
            this.helpTopicProvider.SetHelpFile(this.cbxCastCCSID, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxCastCCSID, "");
            resources.ApplyResources(this.cbxCastCCSID, "cbxCastCCSID");
            this.cbxCastCCSID.Name = "cbxCastCCSID";
            this.cbxCastCCSID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxCastCCSID.Properties.Buttons"))))});
            this.cbxCastCCSID.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxCastCCSID.Properties.Items"),
            resources.GetString("cbxCastCCSID.Properties.Items1"),
            resources.GetString("cbxCastCCSID.Properties.Items2"),
            resources.GetString("cbxCastCCSID.Properties.Items3")});
            this.cbxCastCCSID.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblCastCCSID
            // 
            this.globalImageListManager.SetGlobalImages(this.lblCastCCSID, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblCastCCSID, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCastCCSID, "");
            resources.ApplyResources(this.lblCastCCSID, "lblCastCCSID");
            this.lblCastCCSID.Name = "lblCastCCSID";
            // 
            // cbxCastSubtype
            // 
            this.helpTopicProvider.SetHelpFile(this.cbxCastSubtype, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxCastSubtype, "");
            resources.ApplyResources(this.cbxCastSubtype, "cbxCastSubtype");
            this.cbxCastSubtype.Name = "cbxCastSubtype";
            this.cbxCastSubtype.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxCastSubtype.Properties.Buttons"))))});
            this.cbxCastSubtype.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxCastSubtype.Properties.Items"),
            resources.GetString("cbxCastSubtype.Properties.Items1"),
            resources.GetString("cbxCastSubtype.Properties.Items2"),
            resources.GetString("cbxCastSubtype.Properties.Items3")});
            this.cbxCastSubtype.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblCastSubtype
            // 
            this.globalImageListManager.SetGlobalImages(this.lblCastSubtype, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblCastSubtype, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCastSubtype, "");
            resources.ApplyResources(this.lblCastSubtype, "lblCastSubtype");
            this.lblCastSubtype.Name = "lblCastSubtype";
            // 
            // lblCastScale
            // 
            this.globalImageListManager.SetGlobalImages(this.lblCastScale, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblCastScale, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCastScale, "");
            resources.ApplyResources(this.lblCastScale, "lblCastScale");
            this.lblCastScale.Name = "lblCastScale";
            // 
            // cbxCastLengthUnit
            // 
            this.helpTopicProvider.SetHelpFile(this.cbxCastLengthUnit, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxCastLengthUnit, "");
            resources.ApplyResources(this.cbxCastLengthUnit, "cbxCastLengthUnit");
            this.cbxCastLengthUnit.Name = "cbxCastLengthUnit";
            this.cbxCastLengthUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxCastLengthUnit.Properties.Buttons"))))});
            this.cbxCastLengthUnit.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxCastLengthUnit.Properties.Items"),
            resources.GetString("cbxCastLengthUnit.Properties.Items1"),
            resources.GetString("cbxCastLengthUnit.Properties.Items2"),
            resources.GetString("cbxCastLengthUnit.Properties.Items3")});
            this.cbxCastLengthUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cbxCastDatatype
            // 
            this.helpTopicProvider.SetHelpFile(this.cbxCastDatatype, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxCastDatatype, "");
            resources.ApplyResources(this.cbxCastDatatype, "cbxCastDatatype");
            this.cbxCastDatatype.Name = "cbxCastDatatype";
            this.cbxCastDatatype.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxCastDatatype.Properties.Buttons"))))});
            this.cbxCastDatatype.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxCastDatatype.TextChanged += new System.EventHandler(this.cbxCastDatatype_DatatypeChanged);
            // 
            // lblCastLength
            // 
            this.globalImageListManager.SetGlobalImages(this.lblCastLength, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblCastLength, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCastLength, "");
            resources.ApplyResources(this.lblCastLength, "lblCastLength");
            this.lblCastLength.Name = "lblCastLength";
            // 
            // returnsGroup
            // 
            this.returnsGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.returnsGroup.CaptionLocation = DevExpress.Utils.Locations.Right;
            this.returnsGroup.Controls.Add(this.ckbRetCast);
            this.returnsGroup.Controls.Add(this.ckbRetLocator);
            this.returnsGroup.Controls.Add(this.lblRetCast);
            this.returnsGroup.Controls.Add(this.lblRetLocator);
            this.returnsGroup.Controls.Add(this.cbxRetCCSID);
            this.returnsGroup.Controls.Add(this.lblRetCCSID);
            this.returnsGroup.Controls.Add(this.lblRetScale);
            this.returnsGroup.Controls.Add(this.lblRetDatatype);
            this.returnsGroup.Controls.Add(this.cbxRetDatatype);
            this.returnsGroup.Controls.Add(this.cbxRetLengthUnit);
            this.returnsGroup.Controls.Add(this.spnRetScale);
            this.returnsGroup.Controls.Add(this.cbxRetSubtype);
            this.returnsGroup.Controls.Add(this.trlCbDatatypeName);
            this.returnsGroup.Controls.Add(this.lblRetLength);
            this.returnsGroup.Controls.Add(this.lblRetSchema);
            this.returnsGroup.Controls.Add(this.spnRetLength);
            this.returnsGroup.Controls.Add(this.trlCbDatatypeSchema);
            this.returnsGroup.Controls.Add(this.lblRetSubtype);
            this.returnsGroup.Controls.Add(this.lblRetName);
            this.helpTopicProvider.SetHelpFile(this.returnsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.returnsGroup, "");
            resources.ApplyResources(this.returnsGroup, "returnsGroup");
            this.returnsGroup.Name = "returnsGroup";
            // 
            // ckbRetCast
            // 
            this.helpTopicProvider.SetHelpFile(this.ckbRetCast, "");
            this.helpTopicProvider.SetHelpTopic(this.ckbRetCast, "");
            resources.ApplyResources(this.ckbRetCast, "ckbRetCast");
            this.ckbRetCast.Name = "ckbRetCast";
            this.ckbRetCast.Properties.Caption = resources.GetString("ckbRetCast.Properties.Caption");
            this.ckbRetCast.TabStop = false;
            this.ckbRetCast.CheckedChanged += new System.EventHandler(this.ckbRetCast_CheckChanged);
            // 
            // ckbRetLocator
            // 
            this.helpTopicProvider.SetHelpFile(this.ckbRetLocator, "");
            this.helpTopicProvider.SetHelpTopic(this.ckbRetLocator, "");
            resources.ApplyResources(this.ckbRetLocator, "ckbRetLocator");
            this.ckbRetLocator.Name = "ckbRetLocator";
            this.ckbRetLocator.Properties.Caption = resources.GetString("ckbRetLocator.Properties.Caption");
            this.ckbRetLocator.TabStop = false;
            // 
            // lblRetCast
            // 
            this.globalImageListManager.SetGlobalImages(this.lblRetCast, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblRetCast, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetCast, "");
            resources.ApplyResources(this.lblRetCast, "lblRetCast");
            this.lblRetCast.Name = "lblRetCast";
            // 
            // lblRetLocator
            // 
            this.globalImageListManager.SetGlobalImages(this.lblRetLocator, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblRetLocator, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetLocator, "");
            resources.ApplyResources(this.lblRetLocator, "lblRetLocator");
            this.lblRetLocator.Name = "lblRetLocator";
            // 
            // cbxRetCCSID
            // 
            this.helpTopicProvider.SetHelpFile(this.cbxRetCCSID, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxRetCCSID, "");
            resources.ApplyResources(this.cbxRetCCSID, "cbxRetCCSID");
            this.cbxRetCCSID.Name = "cbxRetCCSID";
            this.cbxRetCCSID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxRetCCSID.Properties.Buttons"))))});
            this.cbxRetCCSID.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxRetCCSID.Properties.Items"),
            resources.GetString("cbxRetCCSID.Properties.Items1"),
            resources.GetString("cbxRetCCSID.Properties.Items2"),
            resources.GetString("cbxRetCCSID.Properties.Items3")});
            this.cbxRetCCSID.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblRetScale
            // 
            this.globalImageListManager.SetGlobalImages(this.lblRetScale, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblRetScale, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetScale, "");
            resources.ApplyResources(this.lblRetScale, "lblRetScale");
            this.lblRetScale.Name = "lblRetScale";
            // 
            // lblRetDatatype
            // 
            this.globalImageListManager.SetGlobalImages(this.lblRetDatatype, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblRetDatatype, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetDatatype, "");
            resources.ApplyResources(this.lblRetDatatype, "lblRetDatatype");
            this.lblRetDatatype.Name = "lblRetDatatype";
            // 
            // cbxRetDatatype
            // 
            this.helpTopicProvider.SetHelpFile(this.cbxRetDatatype, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxRetDatatype, "");
            resources.ApplyResources(this.cbxRetDatatype, "cbxRetDatatype");
            this.cbxRetDatatype.Name = "cbxRetDatatype";
            this.cbxRetDatatype.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxRetDatatype.Properties.Buttons"))))});
            this.cbxRetDatatype.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxRetDatatype.TextChanged += new System.EventHandler(this.cbxRetDatatype_DatatypeChanged);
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
            // spnRetScale
            // 
            resources.ApplyResources(this.spnRetScale, "spnRetScale");
            this.helpTopicProvider.SetHelpFile(this.spnRetScale, "");
            this.helpTopicProvider.SetHelpTopic(this.spnRetScale, "");
            this.spnRetScale.Name = "spnRetScale";
            this.spnRetScale.Properties.Appearance.Options.UseTextOptions = true;
            this.spnRetScale.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.spnRetScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnRetScale.Properties.IsFloatValue = false;
            this.spnRetScale.Properties.Mask.EditMask = resources.GetString("spnRetScale.Properties.Mask.EditMask");
            this.spnRetScale.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spnRetScale.Properties.Mask.MaskType")));
            this.spnRetScale.Properties.MaxLength = 2;
            this.spnRetScale.Properties.MaxValue = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.spnRetScale.SelectAllOnFocus = true;
            // 
            // cbxRetSubtype
            // 
            this.helpTopicProvider.SetHelpFile(this.cbxRetSubtype, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxRetSubtype, "");
            resources.ApplyResources(this.cbxRetSubtype, "cbxRetSubtype");
            this.cbxRetSubtype.Name = "cbxRetSubtype";
            this.cbxRetSubtype.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxRetSubtype.Properties.Buttons"))))});
            this.cbxRetSubtype.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxRetSubtype.Properties.Items"),
            resources.GetString("cbxRetSubtype.Properties.Items1"),
            resources.GetString("cbxRetSubtype.Properties.Items2"),
            resources.GetString("cbxRetSubtype.Properties.Items3")});
            this.cbxRetSubtype.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // trlCbDatatypeName
            // 
            this.trlCbDatatypeName.DisplayType = Quest.Toad.GlobalizedProperties.TrlDisplayType.Press_I18n;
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
            this.trlCbDatatypeName.EditValueChanged += new System.EventHandler(this.trlCbRetDistinctName_Changed);
            // 
            // lblRetLength
            // 
            this.globalImageListManager.SetGlobalImages(this.lblRetLength, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblRetLength, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetLength, "");
            resources.ApplyResources(this.lblRetLength, "lblRetLength");
            this.lblRetLength.Name = "lblRetLength";
            // 
            // lblRetSchema
            // 
            this.globalImageListManager.SetGlobalImages(this.lblRetSchema, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblRetSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetSchema, "");
            resources.ApplyResources(this.lblRetSchema, "lblRetSchema");
            this.lblRetSchema.Name = "lblRetSchema";
            // 
            // spnRetLength
            // 
            resources.ApplyResources(this.spnRetLength, "spnRetLength");
            this.helpTopicProvider.SetHelpFile(this.spnRetLength, "");
            this.helpTopicProvider.SetHelpTopic(this.spnRetLength, "");
            this.spnRetLength.Name = "spnRetLength";
            this.spnRetLength.Properties.Appearance.Options.UseTextOptions = true;
            this.spnRetLength.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.spnRetLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnRetLength.Properties.IsFloatValue = false;
            this.spnRetLength.Properties.Mask.EditMask = resources.GetString("spnRetLength.Properties.Mask.EditMask");
            this.spnRetLength.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spnRetLength.Properties.Mask.MaskType")));
            this.spnRetLength.Properties.MaxLength = 10;
            this.spnRetLength.Properties.MaxValue = new decimal(new int[] {
            int.MaxValue,
            0,
            0,
            0});
            this.spnRetLength.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spnRetLength.SelectAllOnFocus = true;
            this.spnRetLength.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.SpinEdit_Spin);
            this.spnRetLength.EditValueChanged += new System.EventHandler(this.SpinEdit_EditValueChanged);
            // 
            // trlCbDatatypeSchema
            // 
            this.trlCbDatatypeSchema.DisplayType = Quest.Toad.GlobalizedProperties.TrlDisplayType.Press_I18n;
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
            this.trlCbDatatypeSchema.EditValueChanged += new System.EventHandler(this.trlCbRetDistinctSchema_Changed);
            // 
            // lblRetSubtype
            // 
            this.globalImageListManager.SetGlobalImages(this.lblRetSubtype, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblRetSubtype, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetSubtype, "");
            resources.ApplyResources(this.lblRetSubtype, "lblRetSubtype");
            this.lblRetSubtype.Name = "lblRetSubtype";
            // 
            // lblRetName
            // 
            this.globalImageListManager.SetGlobalImages(this.lblRetName, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblRetName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRetName, "");
            resources.ApplyResources(this.lblRetName, "lblRetName");
            this.lblRetName.Name = "lblRetName";
            // 
            // BodyPageControl
            // 
            this.BodyPageControl.Controls.Add(this.bodyEditorControl);
            this.BodyPageControl.Controls.Add(this.pnlButtons);
            resources.ApplyResources(this.BodyPageControl, "BodyPageControl");
            this.helpTopicProvider.SetHelpFile(this.BodyPageControl, "");
            this.helpTopicProvider.SetHelpTopic(this.BodyPageControl, "");
            this.BodyPageControl.ImageIndex = 44;
            this.BodyPageControl.Name = "BodyPageControl";
            this.BodyPageControl.ShowLabel = false;
            this.BodyPageControl.ShowPage = true;
            this.BodyPageControl.Leave += new System.EventHandler(this.build_Leave);
            this.BodyPageControl.Enter += new System.EventHandler(this.BodyPageControl_Enter);
            // 
            // bodyEditorControl
            // 
            this.bodyEditorControl.AllowDrop = true;
            this.bodyEditorControl.AutoList = true;
            resources.ApplyResources(this.bodyEditorControl, "bodyEditorControl");
            this.bodyEditorControl.EditorForm = null;
            this.bodyEditorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.bodyEditorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.bodyEditorControl, "");
            this.bodyEditorControl.HighlightDateRangeLabels = false;
            this.bodyEditorControl.HighPerformanceMode = false;
            this.bodyEditorControl.Name = "bodyEditorControl";
            this.bodyEditorControl.ReadOnly = false;
            this.bodyEditorControl.ReplaceContentOnFileDrop = false;
            this.bodyEditorControl.UseGlobalSettings = false;
            // 
            // pnlButtons
            // 
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.helpTopicProvider.SetHelpFile(this.pnlButtons, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlButtons, "");
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.TabStop = true;
            // 
            // BuildPageControl
            // 
            this.BuildPageControl.Controls.Add(this.buildPropertyGrid);
            resources.ApplyResources(this.BuildPageControl, "BuildPageControl");
            this.helpTopicProvider.SetHelpFile(this.BuildPageControl, "");
            this.helpTopicProvider.SetHelpTopic(this.BuildPageControl, "");
            this.BuildPageControl.ImageIndex = 44;
            this.BuildPageControl.Name = "BuildPageControl";
            this.BuildPageControl.ShowLabel = false;
            this.BuildPageControl.ShowPage = true;
            // 
            // buildPropertyGrid
            // 
            resources.ApplyResources(this.buildPropertyGrid, "buildPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.buildPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.buildPropertyGrid, "");
            this.buildPropertyGrid.Name = "buildPropertyGrid";
            this.buildPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.buildPropertyGrid.TabStop = false;
            // 
            // SubroutineZOSEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ColumnPageControl);
            this.Controls.Add(this.ReturnsPageControl);
            this.Controls.Add(this.ParmPageControl);
            this.Controls.Add(this.BuildPageControl);
            this.Controls.Add(this.BodyPageControl);
            this.Controls.Add(this.doePageControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.KeepMarqueeBar = true;
            this.Name = "SubroutineZOSEditorForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl1,
            this.ParmPageControl,
            this.ColumnPageControl,
            this.ReturnsPageControl,
            this.BodyPageControl,
            this.BuildPageControl});
            this.ShowSqlPage = true;
            this.TopPanel = this.panel1;
            this.Load += new System.EventHandler(this.SubroutineZOSEditorForm_Load);
            this.Controls.SetChildIndex(this.doePageControl1, 0);
            this.Controls.SetChildIndex(this.BodyPageControl, 0);
            this.Controls.SetChildIndex(this.BuildPageControl, 0);
            this.Controls.SetChildIndex(this.ParmPageControl, 0);
            this.Controls.SetChildIndex(this.ReturnsPageControl, 0);
            this.Controls.SetChildIndex(this.ColumnPageControl, 0);
            this.doePageControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSpecificType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubroutineName.Properties)).EndInit();
            this.ParmPageControl.ResumeLayout(false);
            this.parmSplitContainer.Panel1.ResumeLayout(false);
            this.parmSplitContainer.Panel1.PerformLayout();
            this.parmSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.parmSplitContainer)).EndInit();
            this.parmSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.parmList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDirection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ColumnPageControl.ResumeLayout(false);
            this.columnSplitContainer.Panel1.ResumeLayout(false);
            this.columnSplitContainer.Panel1.PerformLayout();
            this.columnSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.columnSplitContainer)).EndInit();
            this.columnSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.columnList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.ReturnsPageControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.castFromGroup)).EndInit();
            this.castFromGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spnCastScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnCastLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCastCCSID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCastSubtype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCastLengthUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCastDatatype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.returnsGroup)).EndInit();
            this.returnsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckbRetCast.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckbRetLocator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRetCCSID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRetDatatype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRetLengthUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRetScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRetSubtype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlCbDatatypeName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRetLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlCbDatatypeSchema.Properties)).EndInit();
            this.BodyPageControl.ResumeLayout(false);
            this.BuildPageControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
