namespace Quest.Toad.SAP.Doe.SA.DBSpace
{
    partial class DBSpaceEditForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBSpaceEditForm));
            this.doePageControlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.panelTop = new System.Windows.Forms.Panel();
            this.lbStatus = new DevExpress.XtraEditors.LabelControl();
            this.lbMode = new DevExpress.XtraEditors.LabelControl();
            this.rgStatus = new DevExpress.XtraEditors.RadioGroup();
            this.rgMode = new DevExpress.XtraEditors.RadioGroup();
            this.seStripingSize = new Quest.Toad.Controls.ToadSpinEdit();
            this.rgStorageType = new DevExpress.XtraEditors.RadioGroup();
            this.lbStore = new DevExpress.XtraEditors.LabelControl();
            this.lbStriping = new DevExpress.XtraEditors.LabelControl();
            this.rgStriping = new DevExpress.XtraEditors.RadioGroup();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lbstripingSize = new DevExpress.XtraEditors.LabelControl();
            this.doePageControlFiles = new Quest.Toad.Doe.Base.DoePageControl();
            this.gridControlFileInfo = new DevExpress.XtraGrid.GridControl();
            this.gridViewFiles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnLogicName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRaw = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditRaw = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEditPath = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridColumnFileSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditFileSize = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridColumnUnits = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBoxFileUnit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridColumnReserveSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditReserveSize = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridColumnReserveUnit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBoxReserveUnit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridColumnReadOnly = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditReadOnly = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panelButtonsBottom = new System.Windows.Forms.Panel();
            this.buttonRemove = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAddFile = new DevExpress.XtraEditors.SimpleButton();
            this.collapsibleSplitter = new NJFLib.Controls.CollapsibleSplitter();
            this.panelProperties = new System.Windows.Forms.Panel();
            this.livePropertyGridFileSpec = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePageControlDBSpacePath = new Quest.Toad.Doe.Base.DoePageControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.beDBSpacePath = new DevExpress.XtraEditors.ButtonEdit();
            this.doePageControlGeneral.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seStripingSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgStorageType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgStriping.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            this.doePageControlFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlFileInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditRaw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditFileSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxFileUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditReserveSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxReserveUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditReadOnly)).BeginInit();
            this.panelButtonsBottom.SuspendLayout();
            this.panelProperties.SuspendLayout();
            this.doePageControlDBSpacePath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beDBSpacePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControlGeneral
            // 
            this.doePageControlGeneral.Controls.Add(this.panelTop);
            this.doePageControlGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlGeneral, "");
            this.doePageControlGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlGeneral, "doePageControlGeneral");
            this.doePageControlGeneral.Name = "doePageControlGeneral";
            this.doePageControlGeneral.ShowLabel = false;
            this.doePageControlGeneral.ShowPage = true;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lbStatus);
            this.panelTop.Controls.Add(this.lbMode);
            this.panelTop.Controls.Add(this.rgStatus);
            this.panelTop.Controls.Add(this.rgMode);
            this.panelTop.Controls.Add(this.seStripingSize);
            this.panelTop.Controls.Add(this.rgStorageType);
            this.panelTop.Controls.Add(this.lbStore);
            this.panelTop.Controls.Add(this.lbStriping);
            this.panelTop.Controls.Add(this.rgStriping);
            this.panelTop.Controls.Add(this.teName);
            this.panelTop.Controls.Add(this.labelControl1);
            this.panelTop.Controls.Add(this.lbstripingSize);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.helpTopicProvider.SetHelpFile(this.panelTop, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
            this.panelTop.Name = "panelTop";
            // 
            // lbStatus
            // 
            this.helpTopicProvider.SetHelpFile(this.lbStatus, "");
            this.helpTopicProvider.SetHelpTopic(this.lbStatus, "");
            resources.ApplyResources(this.lbStatus, "lbStatus");
            this.lbStatus.Name = "lbStatus";
            // 
            // lbMode
            // 
            this.helpTopicProvider.SetHelpFile(this.lbMode, "");
            this.helpTopicProvider.SetHelpTopic(this.lbMode, "");
            resources.ApplyResources(this.lbMode, "lbMode");
            this.lbMode.Name = "lbMode";
            // 
            // rgStatus
            // 
            resources.ApplyResources(this.rgStatus, "rgStatus");
            this.helpTopicProvider.SetHelpFile(this.rgStatus, "");
            this.helpTopicProvider.SetHelpTopic(this.rgStatus, "");
            this.rgStatus.Name = "rgStatus";
            this.rgStatus.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgStatus.Properties.Items"), resources.GetString("rgStatus.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgStatus.Properties.Items2"), resources.GetString("rgStatus.Properties.Items3"))});
            // 
            // rgMode
            // 
            resources.ApplyResources(this.rgMode, "rgMode");
            this.helpTopicProvider.SetHelpFile(this.rgMode, "");
            this.helpTopicProvider.SetHelpTopic(this.rgMode, "");
            this.rgMode.Name = "rgMode";
            this.rgMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgMode.Properties.Items"), resources.GetString("rgMode.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgMode.Properties.Items2"), resources.GetString("rgMode.Properties.Items3"))});
            // 
            // seStripingSize
            // 
            resources.ApplyResources(this.seStripingSize, "seStripingSize");
            this.helpTopicProvider.SetHelpFile(this.seStripingSize, "");
            this.helpTopicProvider.SetHelpTopic(this.seStripingSize, "");
            this.seStripingSize.Name = "seStripingSize";
            // 
            // 
            // 
            this.seStripingSize.Properties.Appearance.Options.UseTextOptions = true;
            this.seStripingSize.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.seStripingSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seStripingSize.Properties.IsFloatValue = false;
            this.seStripingSize.Properties.Mask.EditMask = resources.GetString("seStripingSize.Properties.Mask.EditMask");
            this.seStripingSize.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seStripingSize.Properties.Mask.MaskType")));
            // 
            // rgStorageType
            // 
            resources.ApplyResources(this.rgStorageType, "rgStorageType");
            this.helpTopicProvider.SetHelpFile(this.rgStorageType, "");
            this.helpTopicProvider.SetHelpTopic(this.rgStorageType, "");
            this.rgStorageType.Name = "rgStorageType";
            this.rgStorageType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgStorageType.Properties.Items"), resources.GetString("rgStorageType.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgStorageType.Properties.Items2"), resources.GetString("rgStorageType.Properties.Items3"))});
            this.rgStorageType.EditValueChanged += new System.EventHandler(this.rgStorageType_EditValueChanged);
            // 
            // lbStore
            // 
            this.helpTopicProvider.SetHelpFile(this.lbStore, "");
            this.helpTopicProvider.SetHelpTopic(this.lbStore, "");
            resources.ApplyResources(this.lbStore, "lbStore");
            this.lbStore.Name = "lbStore";
            // 
            // lbStriping
            // 
            this.helpTopicProvider.SetHelpFile(this.lbStriping, "");
            this.helpTopicProvider.SetHelpTopic(this.lbStriping, "");
            resources.ApplyResources(this.lbStriping, "lbStriping");
            this.lbStriping.Name = "lbStriping";
            // 
            // rgStriping
            // 
            resources.ApplyResources(this.rgStriping, "rgStriping");
            this.helpTopicProvider.SetHelpFile(this.rgStriping, "");
            this.helpTopicProvider.SetHelpTopic(this.rgStriping, "");
            this.rgStriping.Name = "rgStriping";
            this.rgStriping.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgStriping.Properties.Items"), resources.GetString("rgStriping.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgStriping.Properties.Items2"), resources.GetString("rgStriping.Properties.Items3"))});
            this.rgStriping.EditValueChanged += new System.EventHandler(this.rgStriping_EditValueChanged);
            // 
            // teName
            // 
            resources.ApplyResources(this.teName, "teName");
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Name = "teName";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // lbstripingSize
            // 
            this.helpTopicProvider.SetHelpFile(this.lbstripingSize, "");
            this.helpTopicProvider.SetHelpTopic(this.lbstripingSize, "");
            resources.ApplyResources(this.lbstripingSize, "lbstripingSize");
            this.lbstripingSize.Name = "lbstripingSize";
            // 
            // doePageControlFiles
            // 
            this.doePageControlFiles.Controls.Add(this.gridControlFileInfo);
            this.doePageControlFiles.Controls.Add(this.panelButtonsBottom);
            this.doePageControlFiles.Controls.Add(this.collapsibleSplitter);
            this.doePageControlFiles.Controls.Add(this.panelProperties);
            this.doePageControlFiles.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlFiles, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlFiles, "");
            this.doePageControlFiles.ImageIndex = 44;
            resources.ApplyResources(this.doePageControlFiles, "doePageControlFiles");
            this.doePageControlFiles.Name = "doePageControlFiles";
            this.doePageControlFiles.ShowLabel = false;
            this.doePageControlFiles.ShowPage = true;
            // 
            // gridControlFileInfo
            // 
            resources.ApplyResources(this.gridControlFileInfo, "gridControlFileInfo");
            this.helpTopicProvider.SetHelpFile(this.gridControlFileInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControlFileInfo, "");
            this.gridControlFileInfo.MainView = this.gridViewFiles;
            this.gridControlFileInfo.Name = "gridControlFileInfo";
            this.gridControlFileInfo.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditRaw,
            this.repositoryItemComboBoxFileUnit,
            this.repositoryItemButtonEditPath,
            this.repositoryItemComboBoxReserveUnit,
            this.repositoryItemTextEditFileSize,
            this.repositoryItemTextEditReserveSize,
            this.repositoryItemCheckEditReadOnly});
            this.gridControlFileInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFiles});
            // 
            // gridViewFiles
            // 
            this.gridViewFiles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnLogicName,
            this.gridColumnRaw,
            this.gridColumnPath,
            this.gridColumnFileSize,
            this.gridColumnUnits,
            this.gridColumnReserveSize,
            this.gridColumnReserveUnit,
            this.gridColumnReadOnly});
            this.globalImageListManager.SetGlobalImages(this.gridViewFiles, null);
            this.gridViewFiles.GridControl = this.gridControlFileInfo;
            this.gridViewFiles.Name = "gridViewFiles";
            this.gridViewFiles.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.gridViewFiles.OptionsCustomization.AllowFilter = false;
            this.gridViewFiles.OptionsCustomization.AllowGroup = false;
            this.gridViewFiles.OptionsCustomization.AllowSort = false;
            this.gridViewFiles.OptionsMenu.EnableFooterMenu = false;
            this.gridViewFiles.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewFiles.OptionsView.ShowDetailButtons = false;
            this.gridViewFiles.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewFiles.OptionsView.ShowGroupPanel = false;
            this.gridViewFiles.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewFiles_FocusedRowChanged);
            this.gridViewFiles.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewFiles_CustomRowCellEdit);
            this.gridViewFiles.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridViewFiles_ShowingEditor);
            // 
            // gridColumnLogicName
            // 
            resources.ApplyResources(this.gridColumnLogicName, "gridColumnLogicName");
            this.gridColumnLogicName.FieldName = "FileName";
            this.gridColumnLogicName.Name = "gridColumnLogicName";
            // 
            // gridColumnRaw
            // 
            resources.ApplyResources(this.gridColumnRaw, "gridColumnRaw");
            this.gridColumnRaw.ColumnEdit = this.repositoryItemCheckEditRaw;
            this.gridColumnRaw.FieldName = "IsRaw";
            this.gridColumnRaw.Name = "gridColumnRaw";
            // 
            // repositoryItemCheckEditRaw
            // 
            resources.ApplyResources(this.repositoryItemCheckEditRaw, "repositoryItemCheckEditRaw");
            this.globalImageListManager.SetGlobalImages(this.repositoryItemCheckEditRaw, null);
            this.repositoryItemCheckEditRaw.Name = "repositoryItemCheckEditRaw";
            this.repositoryItemCheckEditRaw.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repositoryItemCheckEditRaw.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEditRaw_EditValueChanged);
            // 
            // gridColumnPath
            // 
            resources.ApplyResources(this.gridColumnPath, "gridColumnPath");
            this.gridColumnPath.ColumnEdit = this.repositoryItemButtonEditPath;
            this.gridColumnPath.FieldName = "FilePath";
            this.gridColumnPath.Name = "gridColumnPath";
            // 
            // repositoryItemButtonEditPath
            // 
            resources.ApplyResources(this.repositoryItemButtonEditPath, "repositoryItemButtonEditPath");
            this.repositoryItemButtonEditPath.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEditPath.Name = "repositoryItemButtonEditPath";
            this.repositoryItemButtonEditPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditPath_ButtonClick);
            // 
            // gridColumnFileSize
            // 
            resources.ApplyResources(this.gridColumnFileSize, "gridColumnFileSize");
            this.gridColumnFileSize.ColumnEdit = this.repositoryItemTextEditFileSize;
            this.gridColumnFileSize.FieldName = "FileSize";
            this.gridColumnFileSize.Name = "gridColumnFileSize";
            // 
            // repositoryItemTextEditFileSize
            // 
            resources.ApplyResources(this.repositoryItemTextEditFileSize, "repositoryItemTextEditFileSize");
            this.repositoryItemTextEditFileSize.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEditFileSize.Mask.MaskType")));
            this.repositoryItemTextEditFileSize.Name = "repositoryItemTextEditFileSize";
            // 
            // gridColumnUnits
            // 
            resources.ApplyResources(this.gridColumnUnits, "gridColumnUnits");
            this.gridColumnUnits.ColumnEdit = this.repositoryItemComboBoxFileUnit;
            this.gridColumnUnits.FieldName = "FileUnit";
            this.gridColumnUnits.Name = "gridColumnUnits";
            // 
            // repositoryItemComboBoxFileUnit
            // 
            resources.ApplyResources(this.repositoryItemComboBoxFileUnit, "repositoryItemComboBoxFileUnit");
            this.repositoryItemComboBoxFileUnit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxFileUnit.Buttons"))))});
            this.repositoryItemComboBoxFileUnit.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBoxFileUnit.Items"),
            resources.GetString("repositoryItemComboBoxFileUnit.Items1"),
            resources.GetString("repositoryItemComboBoxFileUnit.Items2"),
            resources.GetString("repositoryItemComboBoxFileUnit.Items3")});
            this.repositoryItemComboBoxFileUnit.Name = "repositoryItemComboBoxFileUnit";
            // 
            // gridColumnReserveSize
            // 
            resources.ApplyResources(this.gridColumnReserveSize, "gridColumnReserveSize");
            this.gridColumnReserveSize.ColumnEdit = this.repositoryItemTextEditReserveSize;
            this.gridColumnReserveSize.FieldName = "ReserveSize";
            this.gridColumnReserveSize.Name = "gridColumnReserveSize";
            // 
            // repositoryItemTextEditReserveSize
            // 
            resources.ApplyResources(this.repositoryItemTextEditReserveSize, "repositoryItemTextEditReserveSize");
            this.repositoryItemTextEditReserveSize.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEditReserveSize.Mask.MaskType")));
            this.repositoryItemTextEditReserveSize.Name = "repositoryItemTextEditReserveSize";
            // 
            // gridColumnReserveUnit
            // 
            resources.ApplyResources(this.gridColumnReserveUnit, "gridColumnReserveUnit");
            this.gridColumnReserveUnit.ColumnEdit = this.repositoryItemComboBoxReserveUnit;
            this.gridColumnReserveUnit.FieldName = "ReserveUnit";
            this.gridColumnReserveUnit.Name = "gridColumnReserveUnit";
            // 
            // repositoryItemComboBoxReserveUnit
            // 
            resources.ApplyResources(this.repositoryItemComboBoxReserveUnit, "repositoryItemComboBoxReserveUnit");
            this.repositoryItemComboBoxReserveUnit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxReserveUnit.Buttons"))))});
            this.repositoryItemComboBoxReserveUnit.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBoxReserveUnit.Items"),
            resources.GetString("repositoryItemComboBoxReserveUnit.Items1"),
            resources.GetString("repositoryItemComboBoxReserveUnit.Items2"),
            resources.GetString("repositoryItemComboBoxReserveUnit.Items3")});
            this.repositoryItemComboBoxReserveUnit.Name = "repositoryItemComboBoxReserveUnit";
            // 
            // gridColumnReadOnly
            // 
            resources.ApplyResources(this.gridColumnReadOnly, "gridColumnReadOnly");
            this.gridColumnReadOnly.ColumnEdit = this.repositoryItemCheckEditReadOnly;
            this.gridColumnReadOnly.FieldName = "IsReadOnly";
            this.gridColumnReadOnly.Name = "gridColumnReadOnly";
            // 
            // repositoryItemCheckEditReadOnly
            // 
            resources.ApplyResources(this.repositoryItemCheckEditReadOnly, "repositoryItemCheckEditReadOnly");
            this.globalImageListManager.SetGlobalImages(this.repositoryItemCheckEditReadOnly, null);
            this.repositoryItemCheckEditReadOnly.Name = "repositoryItemCheckEditReadOnly";
            // 
            // panelButtonsBottom
            // 
            this.panelButtonsBottom.Controls.Add(this.buttonRemove);
            this.panelButtonsBottom.Controls.Add(this.buttonAddFile);
            resources.ApplyResources(this.panelButtonsBottom, "panelButtonsBottom");
            this.helpTopicProvider.SetHelpFile(this.panelButtonsBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.panelButtonsBottom, "");
            this.panelButtonsBottom.Name = "panelButtonsBottom";
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.globalImageListManager.SetGlobalImages(this.buttonRemove, null);
            this.helpTopicProvider.SetHelpFile(this.buttonRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonRemove, "");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.TabStop = false;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAddFile
            // 
            resources.ApplyResources(this.buttonAddFile, "buttonAddFile");
            this.globalImageListManager.SetGlobalImages(this.buttonAddFile, null);
            this.helpTopicProvider.SetHelpFile(this.buttonAddFile, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAddFile, "");
            this.buttonAddFile.Name = "buttonAddFile";
            this.buttonAddFile.TabStop = false;
            this.buttonAddFile.Click += new System.EventHandler(this.buttonAddFile_Click);
            // 
            // collapsibleSplitter
            // 
            this.collapsibleSplitter.AnimationDelay = 20;
            this.collapsibleSplitter.AnimationStep = 20;
            this.collapsibleSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter.ControlToHide = this.panelProperties;
            resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
            this.collapsibleSplitter.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
            this.collapsibleSplitter.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter.Name = "collapsibleSplitter";
            this.collapsibleSplitter.TabStop = false;
            this.collapsibleSplitter.UseAnimations = false;
            this.collapsibleSplitter.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // panelProperties
            // 
            this.panelProperties.Controls.Add(this.livePropertyGridFileSpec);
            resources.ApplyResources(this.panelProperties, "panelProperties");
            this.helpTopicProvider.SetHelpFile(this.panelProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.panelProperties, "");
            this.panelProperties.Name = "panelProperties";
            // 
            // livePropertyGridFileSpec
            // 
            resources.ApplyResources(this.livePropertyGridFileSpec, "livePropertyGridFileSpec");
            this.helpTopicProvider.SetHelpFile(this.livePropertyGridFileSpec, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGridFileSpec, "");
            this.livePropertyGridFileSpec.Name = "livePropertyGridFileSpec";
            this.livePropertyGridFileSpec.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.livePropertyGridFileSpec.ToolbarVisible = false;
            // 
            // doePageControlDBSpacePath
            // 
            this.doePageControlDBSpacePath.Controls.Add(this.labelControl3);
            this.doePageControlDBSpacePath.Controls.Add(this.beDBSpacePath);
            this.doePageControlDBSpacePath.Description = null;
            resources.ApplyResources(this.doePageControlDBSpacePath, "doePageControlDBSpacePath");
            this.helpTopicProvider.SetHelpFile(this.doePageControlDBSpacePath, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlDBSpacePath, "");
            this.doePageControlDBSpacePath.ImageIndex = 44;
            this.doePageControlDBSpacePath.Name = "doePageControlDBSpacePath";
            this.doePageControlDBSpacePath.ShowLabel = false;
            this.doePageControlDBSpacePath.ShowPage = true;
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // beDBSpacePath
            // 
            resources.ApplyResources(this.beDBSpacePath, "beDBSpacePath");
            this.helpTopicProvider.SetHelpFile(this.beDBSpacePath, "");
            this.helpTopicProvider.SetHelpTopic(this.beDBSpacePath, "");
            this.beDBSpacePath.Name = "beDBSpacePath";
            this.beDBSpacePath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beDBSpacePath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beDBSpacePath_ButtonClick);
            // 
            // DBSpaceEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageControlFiles);
            this.Controls.Add(this.doePageControlGeneral);
            this.Controls.Add(this.doePageControlDBSpacePath);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "DBSpaceEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlGeneral,
            this.doePageControlFiles,
            this.doePageControlDBSpacePath});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doePageControlDBSpacePath, 0);
            this.Controls.SetChildIndex(this.doePageControlGeneral, 0);
            this.Controls.SetChildIndex(this.doePageControlFiles, 0);
            this.doePageControlGeneral.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seStripingSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgStorageType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgStriping.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            this.doePageControlFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlFileInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditRaw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditFileSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxFileUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditReserveSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxReserveUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditReadOnly)).EndInit();
            this.panelButtonsBottom.ResumeLayout(false);
            this.panelProperties.ResumeLayout(false);
            this.doePageControlDBSpacePath.ResumeLayout(false);
            this.doePageControlDBSpacePath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beDBSpacePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
