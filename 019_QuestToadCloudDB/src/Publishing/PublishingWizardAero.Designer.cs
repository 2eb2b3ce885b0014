namespace Quest.Toad.CloudDB.Publishing
{
    partial class PublishingWizardAero
    {
        //Required designer methods
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container(); System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishingWizardAero));
            this.wizardControlPublish = new DevExpress.XtraWizard.WizardControl();
            this.btnReset = new DevExpress.XtraEditors.SimpleButton();
            this.btnTutorial = new DevExpress.XtraEditors.SimpleButton();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.welcomeWizardPage = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.panelSummary = new DevExpress.XtraEditors.PanelControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.grpDestinationOptions = new DevExpress.XtraEditors.GroupControl();
            this.btnDestinationSchema = new DevExpress.XtraEditors.SimpleButton();
            this.btnConnectionProperties = new DevExpress.XtraEditors.SimpleButton();
            this.lbConnWarning = new DevExpress.XtraEditors.LabelControl();
            this.lbDestinationWarning = new DevExpress.XtraEditors.LabelControl();
            this.popupContainerControlFolder = new DevExpress.XtraEditors.PopupContainerControl();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.lblTeamServerConnection = new DevExpress.XtraEditors.LabelControl();
            this.cbeConnection = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerEditFolder = new DevExpress.XtraEditors.PopupContainerEdit();
            this.grpMappingDetails = new DevExpress.XtraEditors.GroupControl();
            this.linkPublishDetail = new System.Windows.Forms.LinkLabel();
            this.cbeObjectName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ceAppend = new DevExpress.XtraEditors.CheckEdit();
            this.pePublishTypeTooltip = new DevExpress.XtraEditors.PictureEdit();
            this.lblBindVarWarning = new DevExpress.XtraEditors.LabelControl();
            this.lblObjectWarning = new DevExpress.XtraEditors.LabelControl();
            this.cmbPublishType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkOverwrite = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.lcSelectedSteps = new DevExpress.XtraEditors.LabelControl();
            this.linkEdit = new System.Windows.Forms.LinkLabel();
            this.peWorkbookWarning = new DevExpress.XtraEditors.PictureEdit();
            this.lcWorkbookWarning = new DevExpress.XtraEditors.LabelControl();
            this.pnlDetails = new DevExpress.XtraEditors.PanelControl();
            this.labelControlDesc = new DevExpress.XtraEditors.LabelControl();
            this.peIndexWarning = new DevExpress.XtraEditors.PictureEdit();
            this.lcAuthentication = new DevExpress.XtraEditors.LabelControl();
            this.peSharingWaring = new DevExpress.XtraEditors.PictureEdit();
            this.linkLabelSharing = new System.Windows.Forms.LinkLabel();
            this.lblInnerViewsWarning = new DevExpress.XtraEditors.LabelControl();
            this.lcIndexing = new DevExpress.XtraEditors.LabelControl();
            this.linkBindVariables = new System.Windows.Forms.LinkLabel();
            this.linkLabelAuthentication = new System.Windows.Forms.LinkLabel();
            this.lcParameters = new DevExpress.XtraEditors.LabelControl();
            this.lcRefresh = new DevExpress.XtraEditors.LabelControl();
            this.lcIncludesDefVars = new DevExpress.XtraEditors.LabelControl();
            this.linkLabelRefresh = new System.Windows.Forms.LinkLabel();
            this.ceEmailNotifications = new DevExpress.XtraEditors.CheckEdit();
            this.labelControlTag = new DevExpress.XtraEditors.LabelControl();
            this.peCredentialsWarning = new DevExpress.XtraEditors.PictureEdit();
            this.linkLabelIndexing = new System.Windows.Forms.LinkLabel();
            this.linkLabelCredentials = new System.Windows.Forms.LinkLabel();
            this.lcSharing = new DevExpress.XtraEditors.LabelControl();
            this.lcCredentials = new DevExpress.XtraEditors.LabelControl();
            this.lcSQL = new DevExpress.XtraEditors.LabelControl();
            this.peFTPwarning = new DevExpress.XtraEditors.PictureEdit();
            this.linkLabelSQL = new System.Windows.Forms.LinkLabel();
            this.ceTestRunScript = new DevExpress.XtraEditors.CheckEdit();
            this.memoEditDescription = new DevExpress.XtraEditors.MemoEdit();
            this.tagIt1 = new TagInterface.TagIt();
            this.wizardPageSharing = new DevExpress.XtraWizard.WizardPage();
            this.objectVisibilityControl1 = new Quest.Toad.CloudDB.DOE.ObjectVisibilityControl();
            this.wizardPageSnapshotRefresh = new DevExpress.XtraWizard.WizardPage();
            this.publishingSnapshotSchedueler1 = new Quest.Toad.CloudDB.Publishing.PublishingSnapshotSchedueler();
            this.wizardPageAuthentication = new DevExpress.XtraWizard.WizardPage();
            this.publishingAuthenticationControl1 = new Quest.Toad.CloudDB.Publishing.PublishingAuthenticationControl();
            this.wizardPageIndexing = new DevExpress.XtraWizard.WizardPage();
            this.publishingIndexingControl1 = new Quest.Toad.CloudDB.Publishing.PublishingIndexingControl();
            this.wizardPageSQL = new DevExpress.XtraWizard.WizardPage();
            this.editorControl1 = new Quest.Toad.Editor.EditorControl();
            this.wizardPageBindVars = new DevExpress.XtraWizard.WizardPage();
            this.pcBindVars = new Quest.Toad.Db.ParameterControl();
            this.wizardPageCredential = new DevExpress.XtraWizard.WizardPage();
            this.publishingCredentialControl1 = new Quest.Toad.CloudDB.Publishing.PublishingCredentialControl();
            this.wizardPagePublishConainers = new DevExpress.XtraWizard.WizardPage();
            this.gridControlContainersPublish = new DevExpress.XtraGrid.GridControl();
            this.containersGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControlPublish)).BeginInit();
            this.wizardControlPublish.SuspendLayout();
            this.welcomeWizardPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSummary)).BeginInit();
            this.panelSummary.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDestinationOptions)).BeginInit();
            this.grpDestinationOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeConnection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEditFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMappingDetails)).BeginInit();
            this.grpMappingDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeObjectName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAppend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pePublishTypeTooltip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPublishType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOverwrite.Properties)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peWorkbookWarning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDetails)).BeginInit();
            this.pnlDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peIndexWarning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peSharingWaring.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEmailNotifications.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peCredentialsWarning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peFTPwarning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTestRunScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditDescription.Properties)).BeginInit();
            this.wizardPageSharing.SuspendLayout();
            this.wizardPageSnapshotRefresh.SuspendLayout();
            this.wizardPageAuthentication.SuspendLayout();
            this.wizardPageIndexing.SuspendLayout();
            this.wizardPageSQL.SuspendLayout();
            this.wizardPageBindVars.SuspendLayout();
            this.wizardPageCredential.SuspendLayout();
            this.wizardPagePublishConainers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlContainersPublish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.containersGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            //// 
            //// wizardControlPublish
            //// 
            this.wizardControlPublish.Appearance.Page.BackColor = global::System.Drawing.Color.Transparent;
            this.wizardControlPublish.Appearance.Page.Options.UseBackColor = true;
            this.wizardControlPublish.Controls.Add(this.btnReset);
            this.wizardControlPublish.Controls.Add(this.btnTutorial);
            this.wizardControlPublish.Controls.Add(this.btnApply);
            this.wizardControlPublish.Controls.Add(this.welcomeWizardPage);
            this.wizardControlPublish.Controls.Add(this.wizardPageSharing);
            this.wizardControlPublish.Controls.Add(this.wizardPageSnapshotRefresh);
            this.wizardControlPublish.Controls.Add(this.wizardPageAuthentication);
            this.wizardControlPublish.Controls.Add(this.wizardPageIndexing);
            this.wizardControlPublish.Controls.Add(this.wizardPageSQL);
            this.wizardControlPublish.Controls.Add(this.wizardPageBindVars);
            this.wizardControlPublish.Controls.Add(this.wizardPageCredential);
            this.wizardControlPublish.Controls.Add(this.wizardPagePublishConainers);
            resources.ApplyResources(this.wizardControlPublish, "wizardControlPublish");
            this.helpTopicProvider.SetHelpFile(this.wizardControlPublish, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardControlPublish, "");
            this.wizardControlPublish.Name = "wizardControlPublish";
            this.wizardControlPublish.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage,
            this.wizardPageSharing,
            this.wizardPageSnapshotRefresh,
            this.wizardPageAuthentication,
            this.wizardPageIndexing,
            this.wizardPageSQL,
            this.wizardPageBindVars,
            this.wizardPageCredential,
            this.wizardPagePublishConainers});
            this.wizardControlPublish.UseAcceptButton = false;
            this.wizardControlPublish.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            this.wizardControlPublish.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControlPublish_SelectedPageChanging);
            this.wizardControlPublish.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizardControlPublish_FinishClick);
            this.wizardControlPublish.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.wizardControlPublish_CustomizeCommandButtons);
            //// 
            //// btnReset
            //// 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.globalImageListManager.SetGlobalImages(this.btnReset, null);
            this.helpTopicProvider.SetHelpFile(this.btnReset, "");
            this.helpTopicProvider.SetHelpTopic(this.btnReset, "");
            this.btnReset.Name = "btnReset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            //// 
            //// btnTutorial
            //// 
            resources.ApplyResources(this.btnTutorial, "btnTutorial");
            this.globalImageListManager.SetGlobalImages(this.btnTutorial, null);
            this.helpTopicProvider.SetHelpFile(this.btnTutorial, "");
            this.helpTopicProvider.SetHelpTopic(this.btnTutorial, "");
            this.btnTutorial.Name = "btnTutorial";
            this.btnTutorial.Click += new System.EventHandler(this.btnTutorial_Click);
            //// 
            //// btnApply
            //// 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.globalImageListManager.SetGlobalImages(this.btnApply, null);
            this.helpTopicProvider.SetHelpFile(this.btnApply, "");
            this.helpTopicProvider.SetHelpTopic(this.btnApply, "");
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            //// 
            //// welcomeWizardPage
            //// 
            this.welcomeWizardPage.Controls.Add(this.panelSummary);
            this.helpTopicProvider.SetHelpFile(this.welcomeWizardPage, "");
            this.helpTopicProvider.SetHelpTopic(this.welcomeWizardPage, "");
            this.welcomeWizardPage.Name = "welcomeWizardPage";
            resources.ApplyResources(this.welcomeWizardPage, "welcomeWizardPage");
            //// 
            //// panelSummary
            //// 
            this.panelSummary.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelSummary.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.panelSummary, "panelSummary");
            this.helpTopicProvider.SetHelpFile(this.panelSummary, "");
            this.helpTopicProvider.SetHelpTopic(this.panelSummary, "");
            this.panelSummary.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelSummary.LookAndFeel.UseWindowsXPTheme = true;
            this.panelSummary.Name = "panelSummary";
            //// 
            //// flowLayoutPanel1
            //// 
            this.flowLayoutPanel1.Controls.Add(this.grpDestinationOptions);
            this.flowLayoutPanel1.Controls.Add(this.grpMappingDetails);
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel2);
            this.flowLayoutPanel1.Controls.Add(this.pnlDetails);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.helpTopicProvider.SetHelpFile(this.flowLayoutPanel1, "");
            this.helpTopicProvider.SetHelpTopic(this.flowLayoutPanel1, "");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            //// 
            //// grpDestinationOptions
            //// 
            this.grpDestinationOptions.Appearance.BackColor = global::System.Drawing.Color.Transparent;
            this.grpDestinationOptions.Appearance.Options.UseBackColor = true;
            this.grpDestinationOptions.Controls.Add(this.btnDestinationSchema);
            this.grpDestinationOptions.Controls.Add(this.btnConnectionProperties);
            this.grpDestinationOptions.Controls.Add(this.lbConnWarning);
            this.grpDestinationOptions.Controls.Add(this.lbDestinationWarning);
            this.grpDestinationOptions.Controls.Add(this.popupContainerControlFolder);
            this.grpDestinationOptions.Controls.Add(this.popupContainerControl1);
            this.grpDestinationOptions.Controls.Add(this.labelControl3);
            this.grpDestinationOptions.Controls.Add(this.lblTeamServerConnection);
            this.grpDestinationOptions.Controls.Add(this.cbeConnection);
            this.grpDestinationOptions.Controls.Add(this.popupContainerEditFolder);
            this.globalImageListManager.SetGlobalImages(this.grpDestinationOptions, null);
            this.helpTopicProvider.SetHelpFile(this.grpDestinationOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.grpDestinationOptions, "");
            resources.ApplyResources(this.grpDestinationOptions, "grpDestinationOptions");
            this.grpDestinationOptions.Name = "grpDestinationOptions";
            //// 
            //// btnDestinationSchema
            //// 
            this.globalImageListManager.SetGlobalImages(this.btnDestinationSchema, null);
            this.helpTopicProvider.SetHelpFile(this.btnDestinationSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.btnDestinationSchema, "");
            resources.ApplyResources(this.btnDestinationSchema, "btnDestinationSchema");
            this.btnDestinationSchema.Name = "btnDestinationSchema";
            this.btnDestinationSchema.Click += new System.EventHandler(this.btnDestinationSchema_Click);
            //// 
            //// btnConnectionProperties
            //// 
            this.globalImageListManager.SetGlobalImages(this.btnConnectionProperties, null);
            this.helpTopicProvider.SetHelpFile(this.btnConnectionProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.btnConnectionProperties, "");
            resources.ApplyResources(this.btnConnectionProperties, "btnConnectionProperties");
            this.btnConnectionProperties.Name = "btnConnectionProperties";
            this.btnConnectionProperties.ToolTipController = this.toolTip;
            this.btnConnectionProperties.Click += new System.EventHandler(this.btnConnectionProperties_Click);
            //// 
            //// lbConnWarning
            //// 
            this.lbConnWarning.Appearance.ForeColor = global::System.Drawing.Color.Red;
            this.lbConnWarning.Appearance.Options.UseForeColor = true;
            this.helpTopicProvider.SetHelpFile(this.lbConnWarning, "");
            this.helpTopicProvider.SetHelpTopic(this.lbConnWarning, "");
            resources.ApplyResources(this.lbConnWarning, "lbConnWarning");
            this.lbConnWarning.Name = "lbConnWarning";
            //// 
            //// lbDestinationWarning
            //// 
            this.lbDestinationWarning.Appearance.ForeColor = global::System.Drawing.Color.Red;
            this.lbDestinationWarning.Appearance.Options.UseForeColor = true;
            this.helpTopicProvider.SetHelpFile(this.lbDestinationWarning, "");
            this.helpTopicProvider.SetHelpTopic(this.lbDestinationWarning, "");
            resources.ApplyResources(this.lbDestinationWarning, "lbDestinationWarning");
            this.lbDestinationWarning.Name = "lbDestinationWarning";
            //// 
            //// popupContainerControlFolder
            //// 
            this.helpTopicProvider.SetHelpFile(this.popupContainerControlFolder, "");
            this.helpTopicProvider.SetHelpTopic(this.popupContainerControlFolder, "");
            resources.ApplyResources(this.popupContainerControlFolder, "popupContainerControlFolder");
            this.popupContainerControlFolder.Name = "popupContainerControlFolder";
            //// 
            //// popupContainerControl1
            //// 
            this.helpTopicProvider.SetHelpFile(this.popupContainerControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.popupContainerControl1, "");
            resources.ApplyResources(this.popupContainerControl1, "popupContainerControl1");
            this.popupContainerControl1.Name = "popupContainerControl1";
            //// 
            //// labelControl3
            //// 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            //// 
            //// lblTeamServerConnection
            //// 
            this.helpTopicProvider.SetHelpFile(this.lblTeamServerConnection, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTeamServerConnection, "");
            resources.ApplyResources(this.lblTeamServerConnection, "lblTeamServerConnection");
            this.lblTeamServerConnection.Name = "lblTeamServerConnection";
            //// 
            //// cbeConnection
            //// 
            resources.ApplyResources(this.cbeConnection, "cbeConnection");
            this.helpTopicProvider.SetHelpFile(this.cbeConnection, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeConnection, "");
            this.cbeConnection.Name = "cbeConnection";
            this.cbeConnection.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.cbeConnection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeConnection.Properties.Buttons"))))});
            this.cbeConnection.Properties.PopupControl = this.popupContainerControl1;
            this.cbeConnection.TabStop = false;
            this.cbeConnection.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(this.cbeConnection_QueryResultValue);
            //// 
            //// popupContainerEditFolder
            //// 
            this.helpTopicProvider.SetHelpFile(this.popupContainerEditFolder, "");
            this.helpTopicProvider.SetHelpTopic(this.popupContainerEditFolder, "");
            resources.ApplyResources(this.popupContainerEditFolder, "popupContainerEditFolder");
            this.popupContainerEditFolder.Name = "popupContainerEditFolder";
            this.popupContainerEditFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("popupContainerEditFolder.Properties.Buttons"))))});
            this.popupContainerEditFolder.Properties.PopupControl = this.popupContainerControlFolder;
            this.popupContainerEditFolder.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.popupContainerEditFolder_QueryPopUp);
            this.popupContainerEditFolder.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.popupContainerEditFolder_CloseUp);
            this.popupContainerEditFolder.Click += new System.EventHandler(this.popupContainerEditFolder_Click);
            //// 
            //// grpMappingDetails
            //// 
            resources.ApplyResources(this.grpMappingDetails, "grpMappingDetails");
            this.grpMappingDetails.Appearance.BackColor = global::System.Drawing.Color.Transparent;
            this.grpMappingDetails.Appearance.Options.UseBackColor = true;
            this.grpMappingDetails.Controls.Add(this.linkPublishDetail);
            this.grpMappingDetails.Controls.Add(this.cbeObjectName);
            this.grpMappingDetails.Controls.Add(this.ceAppend);
            this.grpMappingDetails.Controls.Add(this.pePublishTypeTooltip);
            this.grpMappingDetails.Controls.Add(this.lblBindVarWarning);
            this.grpMappingDetails.Controls.Add(this.lblObjectWarning);
            this.grpMappingDetails.Controls.Add(this.cmbPublishType);
            this.grpMappingDetails.Controls.Add(this.labelControl1);
            this.grpMappingDetails.Controls.Add(this.chkOverwrite);
            this.grpMappingDetails.Controls.Add(this.labelControl2);
            this.globalImageListManager.SetGlobalImages(this.grpMappingDetails, null);
            this.helpTopicProvider.SetHelpFile(this.grpMappingDetails, "");
            this.helpTopicProvider.SetHelpTopic(this.grpMappingDetails, "");
            this.grpMappingDetails.Name = "grpMappingDetails";
            //// 
            //// linkPublishDetail
            //// 
            this.linkPublishDetail.AutoEllipsis = true;
            resources.ApplyResources(this.linkPublishDetail, "linkPublishDetail");
            this.helpTopicProvider.SetHelpFile(this.linkPublishDetail, "");
            this.helpTopicProvider.SetHelpTopic(this.linkPublishDetail, "");
            this.linkPublishDetail.Name = "linkPublishDetail";
            this.linkPublishDetail.TabStop = true;
            this.linkPublishDetail.Click += new System.EventHandler(this.linkPublishDetail_LinkClicked);
            //// 
            //// cbeObjectName
            //// 
            this.helpTopicProvider.SetHelpFile(this.cbeObjectName, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeObjectName, "");
            resources.ApplyResources(this.cbeObjectName, "cbeObjectName");
            this.cbeObjectName.Name = "cbeObjectName";
            this.cbeObjectName.Properties.AutoComplete = false;
            this.cbeObjectName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeObjectName.Properties.Buttons"))))});
            this.cbeObjectName.Properties.EditValueChangedDelay = 1000;
            this.cbeObjectName.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.cbeObjectName.EditValueChanged += new System.EventHandler(this.cbeObjectName_EditValueChanged);
            //// 
            //// ceAppend
            //// 
            this.helpTopicProvider.SetHelpFile(this.ceAppend, "");
            this.helpTopicProvider.SetHelpTopic(this.ceAppend, "");
            resources.ApplyResources(this.ceAppend, "ceAppend");
            this.ceAppend.Name = "ceAppend";
            this.ceAppend.Properties.Caption = resources.GetString("ceAppend.Properties.Caption");
            this.ceAppend.CheckedChanged += new System.EventHandler(this.ceAppend_CheckedChanged);
            //// 
            //// pePublishTypeTooltip
            //// 
            this.pePublishTypeTooltip.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.helpTopicProvider.SetHelpFile(this.pePublishTypeTooltip, "");
            this.helpTopicProvider.SetHelpTopic(this.pePublishTypeTooltip, "");
            resources.ApplyResources(this.pePublishTypeTooltip, "pePublishTypeTooltip");
            this.pePublishTypeTooltip.Name = "pePublishTypeTooltip";
            this.pePublishTypeTooltip.Properties.AllowFocused = false;
            this.pePublishTypeTooltip.Properties.Appearance.BackColor = global::System.Drawing.Color.Transparent;
            this.pePublishTypeTooltip.Properties.Appearance.Options.UseBackColor = true;
            this.pePublishTypeTooltip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pePublishTypeTooltip.Properties.ShowMenu = false;
            this.pePublishTypeTooltip.ToolTipController = this.toolTip;
            //// 
            //// lblBindVarWarning
            //// 
            this.lblBindVarWarning.Appearance.ForeColor = global::System.Drawing.Color.Red;
            this.lblBindVarWarning.Appearance.Options.UseForeColor = true;
            this.lblBindVarWarning.AutoEllipsis = true;
            resources.ApplyResources(this.lblBindVarWarning, "lblBindVarWarning");
            this.helpTopicProvider.SetHelpFile(this.lblBindVarWarning, "");
            this.helpTopicProvider.SetHelpTopic(this.lblBindVarWarning, "");
            this.lblBindVarWarning.Name = "lblBindVarWarning";
            //// 
            //// lblObjectWarning
            //// 
            this.lblObjectWarning.Appearance.ForeColor = global::System.Drawing.Color.Red;
            this.lblObjectWarning.Appearance.Options.UseForeColor = true;
            this.lblObjectWarning.AutoEllipsis = true;
            resources.ApplyResources(this.lblObjectWarning, "lblObjectWarning");
            this.helpTopicProvider.SetHelpFile(this.lblObjectWarning, "");
            this.helpTopicProvider.SetHelpTopic(this.lblObjectWarning, "");
            this.lblObjectWarning.Name = "lblObjectWarning";
            //// 
            //// cmbPublishType
            //// 
            this.helpTopicProvider.SetHelpFile(this.cmbPublishType, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbPublishType, "");
            resources.ApplyResources(this.cmbPublishType, "cmbPublishType");
            this.cmbPublishType.Name = "cmbPublishType";
            this.cmbPublishType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbPublishType.Properties.Buttons"))))});
            this.cmbPublishType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("cmbPublishType.Properties.Items"), resources.GetString("cmbPublishType.Properties.Items1"), ((int)(resources.GetObject("cmbPublishType.Properties.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("cmbPublishType.Properties.Items3"), resources.GetString("cmbPublishType.Properties.Items4"), ((int)(resources.GetObject("cmbPublishType.Properties.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("cmbPublishType.Properties.Items6"), resources.GetString("cmbPublishType.Properties.Items7"), ((int)(resources.GetObject("cmbPublishType.Properties.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("cmbPublishType.Properties.Items9"), resources.GetString("cmbPublishType.Properties.Items10"), ((int)(resources.GetObject("cmbPublishType.Properties.Items11"))))});
            this.cmbPublishType.SelectedIndexChanged += new System.EventHandler(this.cmbPublishType_SelectedIndexChanged);
            //// 
            //// labelControl1
            //// 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            //// 
            //// chkOverwrite
            //// 
            this.helpTopicProvider.SetHelpFile(this.chkOverwrite, "");
            this.helpTopicProvider.SetHelpTopic(this.chkOverwrite, "");
            resources.ApplyResources(this.chkOverwrite, "chkOverwrite");
            this.chkOverwrite.Name = "chkOverwrite";
            this.chkOverwrite.Properties.Caption = resources.GetString("chkOverwrite.Properties.Caption");
            this.chkOverwrite.CheckedChanged += new System.EventHandler(this.chkOverwrite_CheckedChanged);
            //// 
            //// labelControl2
            //// 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            //// 
            //// flowLayoutPanel2
            //// 
            this.flowLayoutPanel2.Controls.Add(this.lcSelectedSteps);
            this.flowLayoutPanel2.Controls.Add(this.linkEdit);
            this.flowLayoutPanel2.Controls.Add(this.peWorkbookWarning);
            this.flowLayoutPanel2.Controls.Add(this.lcWorkbookWarning);
            this.helpTopicProvider.SetHelpFile(this.flowLayoutPanel2, "");
            this.helpTopicProvider.SetHelpTopic(this.flowLayoutPanel2, "");
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            //// 
            //// lcSelectedSteps
            //// 
            this.lcSelectedSteps.Appearance.Options.UseTextOptions = true;
            this.lcSelectedSteps.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisWord;
            this.lcSelectedSteps.AutoEllipsis = true;
            this.helpTopicProvider.SetHelpFile(this.lcSelectedSteps, "");
            this.helpTopicProvider.SetHelpTopic(this.lcSelectedSteps, "");
            resources.ApplyResources(this.lcSelectedSteps, "lcSelectedSteps");
            this.lcSelectedSteps.Name = "lcSelectedSteps";
            //// 
            //// linkEdit
            //// 
            resources.ApplyResources(this.linkEdit, "linkEdit");
            this.helpTopicProvider.SetHelpFile(this.linkEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.linkEdit, "");
            this.linkEdit.Name = "linkEdit";
            this.linkEdit.TabStop = true;
            this.linkEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkEdit_LinkClicked);
            //// 
            //// peWorkbookWarning
            //// 
            this.helpTopicProvider.SetHelpFile(this.peWorkbookWarning, "");
            this.helpTopicProvider.SetHelpTopic(this.peWorkbookWarning, "");
            resources.ApplyResources(this.peWorkbookWarning, "peWorkbookWarning");
            this.peWorkbookWarning.Name = "peWorkbookWarning";
            this.peWorkbookWarning.Properties.Appearance.BackColor = global::System.Drawing.Color.Transparent;
            this.peWorkbookWarning.Properties.Appearance.Options.UseBackColor = true;
            this.peWorkbookWarning.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peWorkbookWarning.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            //// 
            //// lcWorkbookWarning
            //// 
            this.helpTopicProvider.SetHelpFile(this.lcWorkbookWarning, "");
            this.helpTopicProvider.SetHelpTopic(this.lcWorkbookWarning, "");
            resources.ApplyResources(this.lcWorkbookWarning, "lcWorkbookWarning");
            this.lcWorkbookWarning.Name = "lcWorkbookWarning";
            //// 
            //// pnlDetails
            //// 
            this.pnlDetails.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlDetails.Controls.Add(this.labelControlDesc);
            this.pnlDetails.Controls.Add(this.peIndexWarning);
            this.pnlDetails.Controls.Add(this.lcAuthentication);
            this.pnlDetails.Controls.Add(this.peSharingWaring);
            this.pnlDetails.Controls.Add(this.linkLabelSharing);
            this.pnlDetails.Controls.Add(this.lblInnerViewsWarning);
            this.pnlDetails.Controls.Add(this.lcIndexing);
            this.pnlDetails.Controls.Add(this.linkBindVariables);
            this.pnlDetails.Controls.Add(this.linkLabelAuthentication);
            this.pnlDetails.Controls.Add(this.lcParameters);
            this.pnlDetails.Controls.Add(this.lcRefresh);
            this.pnlDetails.Controls.Add(this.lcIncludesDefVars);
            this.pnlDetails.Controls.Add(this.linkLabelRefresh);
            this.pnlDetails.Controls.Add(this.ceEmailNotifications);
            this.pnlDetails.Controls.Add(this.labelControlTag);
            this.pnlDetails.Controls.Add(this.peCredentialsWarning);
            this.pnlDetails.Controls.Add(this.linkLabelIndexing);
            this.pnlDetails.Controls.Add(this.linkLabelCredentials);
            this.pnlDetails.Controls.Add(this.lcSharing);
            this.pnlDetails.Controls.Add(this.lcCredentials);
            this.pnlDetails.Controls.Add(this.lcSQL);
            this.pnlDetails.Controls.Add(this.peFTPwarning);
            this.pnlDetails.Controls.Add(this.linkLabelSQL);
            this.pnlDetails.Controls.Add(this.ceTestRunScript);
            this.pnlDetails.Controls.Add(this.memoEditDescription);
            this.pnlDetails.Controls.Add(this.tagIt1);
            this.helpTopicProvider.SetHelpFile(this.pnlDetails, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlDetails, "");
            resources.ApplyResources(this.pnlDetails, "pnlDetails");
            this.pnlDetails.Name = "pnlDetails";
            //// 
            //// labelControlDesc
            //// 
            this.helpTopicProvider.SetHelpFile(this.labelControlDesc, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControlDesc, "");
            resources.ApplyResources(this.labelControlDesc, "labelControlDesc");
            this.labelControlDesc.Name = "labelControlDesc";
            //// 
            //// peIndexWarning
            //// 
            this.peIndexWarning.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.helpTopicProvider.SetHelpFile(this.peIndexWarning, "");
            this.helpTopicProvider.SetHelpTopic(this.peIndexWarning, "");
            resources.ApplyResources(this.peIndexWarning, "peIndexWarning");
            this.peIndexWarning.Name = "peIndexWarning";
            this.peIndexWarning.Properties.Appearance.BackColor = global::System.Drawing.Color.Transparent;
            this.peIndexWarning.Properties.Appearance.Options.UseBackColor = true;
            this.peIndexWarning.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peIndexWarning.ToolTipController = this.toolTip;
            //// 
            //// lcAuthentication
            //// 
            this.helpTopicProvider.SetHelpFile(this.lcAuthentication, "");
            this.helpTopicProvider.SetHelpTopic(this.lcAuthentication, "");
            resources.ApplyResources(this.lcAuthentication, "lcAuthentication");
            this.lcAuthentication.Name = "lcAuthentication";
            //// 
            //// peSharingWaring
            //// 
            this.peSharingWaring.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.helpTopicProvider.SetHelpFile(this.peSharingWaring, "");
            this.helpTopicProvider.SetHelpTopic(this.peSharingWaring, "");
            resources.ApplyResources(this.peSharingWaring, "peSharingWaring");
            this.peSharingWaring.Name = "peSharingWaring";
            this.peSharingWaring.Properties.Appearance.BackColor = global::System.Drawing.Color.Transparent;
            this.peSharingWaring.Properties.Appearance.Options.UseBackColor = true;
            this.peSharingWaring.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peSharingWaring.ToolTipController = this.toolTip;
            //// 
            //// linkLabelSharing
            //// 
            this.linkLabelSharing.AutoEllipsis = true;
            resources.ApplyResources(this.linkLabelSharing, "linkLabelSharing");
            this.helpTopicProvider.SetHelpFile(this.linkLabelSharing, "");
            this.helpTopicProvider.SetHelpTopic(this.linkLabelSharing, "");
            this.linkLabelSharing.Name = "linkLabelSharing";
            this.linkLabelSharing.TabStop = true;
            this.linkLabelSharing.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSharing_LinkClicked);
            //// 
            //// lblInnerViewsWarning
            //// 
            this.lblInnerViewsWarning.Appearance.ForeColor = global::System.Drawing.Color.DarkOrange;
            this.lblInnerViewsWarning.Appearance.Options.UseForeColor = true;
            this.helpTopicProvider.SetHelpFile(this.lblInnerViewsWarning, "");
            this.helpTopicProvider.SetHelpTopic(this.lblInnerViewsWarning, "");
            resources.ApplyResources(this.lblInnerViewsWarning, "lblInnerViewsWarning");
            this.lblInnerViewsWarning.Name = "lblInnerViewsWarning";
            //// 
            //// lcIndexing
            //// 
            this.helpTopicProvider.SetHelpFile(this.lcIndexing, "");
            this.helpTopicProvider.SetHelpTopic(this.lcIndexing, "");
            resources.ApplyResources(this.lcIndexing, "lcIndexing");
            this.lcIndexing.Name = "lcIndexing";
            //// 
            //// linkBindVariables
            //// 
            resources.ApplyResources(this.linkBindVariables, "linkBindVariables");
            this.helpTopicProvider.SetHelpFile(this.linkBindVariables, "");
            this.helpTopicProvider.SetHelpTopic(this.linkBindVariables, "");
            this.linkBindVariables.Name = "linkBindVariables";
            this.linkBindVariables.TabStop = true;
            this.linkBindVariables.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBindVariables_LinkClicked);
            //// 
            //// linkLabelAuthentication
            //// 
            this.linkLabelAuthentication.AutoEllipsis = true;
            resources.ApplyResources(this.linkLabelAuthentication, "linkLabelAuthentication");
            this.helpTopicProvider.SetHelpFile(this.linkLabelAuthentication, "");
            this.helpTopicProvider.SetHelpTopic(this.linkLabelAuthentication, "");
            this.linkLabelAuthentication.Name = "linkLabelAuthentication";
            this.linkLabelAuthentication.TabStop = true;
            this.linkLabelAuthentication.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAuthentication_LinkClicked);
            //// 
            //// lcParameters
            //// 
            this.helpTopicProvider.SetHelpFile(this.lcParameters, "");
            this.helpTopicProvider.SetHelpTopic(this.lcParameters, "");
            resources.ApplyResources(this.lcParameters, "lcParameters");
            this.lcParameters.Name = "lcParameters";
            //// 
            //// lcRefresh
            //// 
            this.helpTopicProvider.SetHelpFile(this.lcRefresh, "");
            this.helpTopicProvider.SetHelpTopic(this.lcRefresh, "");
            resources.ApplyResources(this.lcRefresh, "lcRefresh");
            this.lcRefresh.Name = "lcRefresh";
            //// 
            //// lcIncludesDefVars
            //// 
            this.helpTopicProvider.SetHelpFile(this.lcIncludesDefVars, "");
            this.helpTopicProvider.SetHelpTopic(this.lcIncludesDefVars, "");
            resources.ApplyResources(this.lcIncludesDefVars, "lcIncludesDefVars");
            this.lcIncludesDefVars.Name = "lcIncludesDefVars";
            //// 
            //// linkLabelRefresh
            //// 
            this.linkLabelRefresh.AutoEllipsis = true;
            resources.ApplyResources(this.linkLabelRefresh, "linkLabelRefresh");
            this.helpTopicProvider.SetHelpFile(this.linkLabelRefresh, "");
            this.helpTopicProvider.SetHelpTopic(this.linkLabelRefresh, "");
            this.linkLabelRefresh.Name = "linkLabelRefresh";
            this.linkLabelRefresh.TabStop = true;
            this.linkLabelRefresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRefresh_LinkClicked);
            //// 
            //// ceEmailNotifications
            //// 
            this.helpTopicProvider.SetHelpFile(this.ceEmailNotifications, "");
            this.helpTopicProvider.SetHelpTopic(this.ceEmailNotifications, "");
            resources.ApplyResources(this.ceEmailNotifications, "ceEmailNotifications");
            this.ceEmailNotifications.Name = "ceEmailNotifications";
            this.ceEmailNotifications.Properties.Caption = resources.GetString("ceEmailNotifications.Properties.Caption");
            //// 
            //// labelControlTag
            //// 
            this.helpTopicProvider.SetHelpFile(this.labelControlTag, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControlTag, "");
            resources.ApplyResources(this.labelControlTag, "labelControlTag");
            this.labelControlTag.Name = "labelControlTag";
            //// 
            //// peCredentialsWarning
            //// 
            this.peCredentialsWarning.Cursor = global::System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.peCredentialsWarning, "peCredentialsWarning");
            this.helpTopicProvider.SetHelpFile(this.peCredentialsWarning, "");
            this.helpTopicProvider.SetHelpTopic(this.peCredentialsWarning, "");
            this.peCredentialsWarning.Name = "peCredentialsWarning";
            this.peCredentialsWarning.Properties.Appearance.BackColor = global::System.Drawing.Color.Transparent;
            this.peCredentialsWarning.Properties.Appearance.Options.UseBackColor = true;
            this.peCredentialsWarning.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peCredentialsWarning.Properties.ShowMenu = false;
            this.peCredentialsWarning.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peCredentialsWarning.Properties.ZoomPercent = 80D;
            this.peCredentialsWarning.ToolTipController = this.toolTip;
            //// 
            //// linkLabelIndexing
            //// 
            this.linkLabelIndexing.AutoEllipsis = true;
            resources.ApplyResources(this.linkLabelIndexing, "linkLabelIndexing");
            this.helpTopicProvider.SetHelpFile(this.linkLabelIndexing, "");
            this.helpTopicProvider.SetHelpTopic(this.linkLabelIndexing, "");
            this.linkLabelIndexing.Name = "linkLabelIndexing";
            this.linkLabelIndexing.TabStop = true;
            this.linkLabelIndexing.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelIndexing_LinkClicked);
            //// 
            //// linkLabelCredentials
            //// 
            this.linkLabelCredentials.AutoEllipsis = true;
            resources.ApplyResources(this.linkLabelCredentials, "linkLabelCredentials");
            this.helpTopicProvider.SetHelpFile(this.linkLabelCredentials, "");
            this.helpTopicProvider.SetHelpTopic(this.linkLabelCredentials, "");
            this.linkLabelCredentials.Name = "linkLabelCredentials";
            this.linkLabelCredentials.TabStop = true;
            this.linkLabelCredentials.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            //// 
            //// lcSharing
            //// 
            this.helpTopicProvider.SetHelpFile(this.lcSharing, "");
            this.helpTopicProvider.SetHelpTopic(this.lcSharing, "");
            resources.ApplyResources(this.lcSharing, "lcSharing");
            this.lcSharing.Name = "lcSharing";
            //// 
            //// lcCredentials
            //// 
            this.helpTopicProvider.SetHelpFile(this.lcCredentials, "");
            this.helpTopicProvider.SetHelpTopic(this.lcCredentials, "");
            resources.ApplyResources(this.lcCredentials, "lcCredentials");
            this.lcCredentials.Name = "lcCredentials";
            //// 
            //// lcSQL
            //// 
            this.helpTopicProvider.SetHelpFile(this.lcSQL, "");
            this.helpTopicProvider.SetHelpTopic(this.lcSQL, "");
            resources.ApplyResources(this.lcSQL, "lcSQL");
            this.lcSQL.Name = "lcSQL";
            //// 
            //// peFTPwarning
            //// 
            this.peFTPwarning.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.helpTopicProvider.SetHelpFile(this.peFTPwarning, "");
            this.helpTopicProvider.SetHelpTopic(this.peFTPwarning, "");
            resources.ApplyResources(this.peFTPwarning, "peFTPwarning");
            this.peFTPwarning.Name = "peFTPwarning";
            this.peFTPwarning.Properties.Appearance.BackColor = global::System.Drawing.Color.Transparent;
            this.peFTPwarning.Properties.Appearance.Options.UseBackColor = true;
            this.peFTPwarning.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peFTPwarning.ToolTipController = this.toolTip;
            //// 
            //// linkLabelSQL
            //// 
            this.linkLabelSQL.AutoEllipsis = true;
            resources.ApplyResources(this.linkLabelSQL, "linkLabelSQL");
            this.helpTopicProvider.SetHelpFile(this.linkLabelSQL, "");
            this.helpTopicProvider.SetHelpTopic(this.linkLabelSQL, "");
            this.linkLabelSQL.Name = "linkLabelSQL";
            this.linkLabelSQL.TabStop = true;
            this.linkLabelSQL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSQL_LinkClicked);
            //// 
            //// ceTestRunScript
            //// 
            resources.ApplyResources(this.ceTestRunScript, "ceTestRunScript");
            this.helpTopicProvider.SetHelpFile(this.ceTestRunScript, "");
            this.helpTopicProvider.SetHelpTopic(this.ceTestRunScript, "");
            this.ceTestRunScript.Name = "ceTestRunScript";
            this.ceTestRunScript.Properties.Caption = resources.GetString("ceTestRunScript.Properties.Caption");
            //// 
            //// memoEditDescription
            //// 
            this.helpTopicProvider.SetHelpFile(this.memoEditDescription, "");
            this.helpTopicProvider.SetHelpTopic(this.memoEditDescription, "");
            resources.ApplyResources(this.memoEditDescription, "memoEditDescription");
            this.memoEditDescription.Name = "memoEditDescription";
            //// 
            //// tagIt1
            //// 
            this.tagIt1.Editable = true;
            this.helpTopicProvider.SetHelpFile(this.tagIt1, "");
            this.helpTopicProvider.SetHelpTopic(this.tagIt1, "");
            this.tagIt1.ListOfCommonTags = ((global::System.Collections.Generic.List<string>)(resources.GetObject("tagIt1.ListOfCommonTags")));
            this.tagIt1.ListOfTagsAdded = ((global::System.Collections.Generic.List<string>)(resources.GetObject("tagIt1.ListOfTagsAdded")));
            this.tagIt1.ListOfUncommonTags = ((global::System.Collections.Generic.List<string>)(resources.GetObject("tagIt1.ListOfUncommonTags")));
            resources.ApplyResources(this.tagIt1, "tagIt1");
            this.tagIt1.Name = "tagIt1";
            //// 
            //// wizardPageSharing
            //// 
            this.wizardPageSharing.Controls.Add(this.objectVisibilityControl1);
            this.helpTopicProvider.SetHelpFile(this.wizardPageSharing, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageSharing, "");
            this.wizardPageSharing.Name = "wizardPageSharing";
            resources.ApplyResources(this.wizardPageSharing, "wizardPageSharing");
            //// 
            //// objectVisibilityControl1
            //// 
            resources.ApplyResources(this.objectVisibilityControl1, "objectVisibilityControl1");
            this.helpTopicProvider.SetHelpFile(this.objectVisibilityControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.objectVisibilityControl1, "");
            this.objectVisibilityControl1.Name = "objectVisibilityControl1";
            this.objectVisibilityControl1.PublicCanManageChecked = false;
            this.objectVisibilityControl1.SharingSetting = -1;
            //// 
            //// wizardPageSnapshotRefresh
            //// 
            this.wizardPageSnapshotRefresh.Controls.Add(this.publishingSnapshotSchedueler1);
            this.helpTopicProvider.SetHelpFile(this.wizardPageSnapshotRefresh, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageSnapshotRefresh, "");
            this.wizardPageSnapshotRefresh.Name = "wizardPageSnapshotRefresh";
            resources.ApplyResources(this.wizardPageSnapshotRefresh, "wizardPageSnapshotRefresh");
            //// 
            //// publishingSnapshotSchedueler1
            //// 
            this.publishingSnapshotSchedueler1.Appearance.Options.UseBackColor = true;
            this.publishingSnapshotSchedueler1.DisableAutoScript = false;
            resources.ApplyResources(this.publishingSnapshotSchedueler1, "publishingSnapshotSchedueler1");
            this.helpTopicProvider.SetHelpFile(this.publishingSnapshotSchedueler1, "");
            this.helpTopicProvider.SetHelpTopic(this.publishingSnapshotSchedueler1, "");
            this.publishingSnapshotSchedueler1.Name = "publishingSnapshotSchedueler1";
            this.publishingSnapshotSchedueler1.OneTimeRun = false;
            this.publishingSnapshotSchedueler1.RepetitionTimeUnit = Quest.Toad.Publishing.RepetitionTimeUnit.Day;
            this.publishingSnapshotSchedueler1.RepetitionValue = 1;
            this.publishingSnapshotSchedueler1.SchedulingEndTimeRefresh = null;
            this.publishingSnapshotSchedueler1.SchedulingTimeRefresh = ((global::System.Collections.Generic.List<System.DateTime>)(resources.GetObject("publishingSnapshotSchedueler1.SchedulingTimeRefresh")));
            this.publishingSnapshotSchedueler1.SchedulingTimeStart = new System.DateTime(2013, 4, 29, 0, 0, 0, 0);
            this.publishingSnapshotSchedueler1.SchedulingType = Quest.Toad.Publishing.SchedulingType.GenerationScript;
            //// 
            //// wizardPageAuthentication
            //// 
            this.wizardPageAuthentication.Controls.Add(this.publishingAuthenticationControl1);
            this.helpTopicProvider.SetHelpFile(this.wizardPageAuthentication, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageAuthentication, "");
            this.wizardPageAuthentication.Name = "wizardPageAuthentication";
            resources.ApplyResources(this.wizardPageAuthentication, "wizardPageAuthentication");
            //// 
            //// publishingAuthenticationControl1
            //// 
            resources.ApplyResources(this.publishingAuthenticationControl1, "publishingAuthenticationControl1");
            this.helpTopicProvider.SetHelpFile(this.publishingAuthenticationControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.publishingAuthenticationControl1, "");
            this.publishingAuthenticationControl1.Initialized = false;
            this.publishingAuthenticationControl1.InitializeError = null;
            this.publishingAuthenticationControl1.Name = "publishingAuthenticationControl1";
            this.publishingAuthenticationControl1.ShareAuthenticationSelected = false;
            //// 
            //// wizardPageIndexing
            //// 
            this.wizardPageIndexing.Controls.Add(this.publishingIndexingControl1);
            this.helpTopicProvider.SetHelpFile(this.wizardPageIndexing, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageIndexing, "");
            this.wizardPageIndexing.Name = "wizardPageIndexing";
            resources.ApplyResources(this.wizardPageIndexing, "wizardPageIndexing");
            //// 
            //// publishingIndexingControl1
            //// 
            resources.ApplyResources(this.publishingIndexingControl1, "publishingIndexingControl1");
            this.helpTopicProvider.SetHelpFile(this.publishingIndexingControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.publishingIndexingControl1, "");
            this.publishingIndexingControl1.Name = "publishingIndexingControl1";
            this.publishingIndexingControl1.NewTableDefinition = null;
            //// 
            //// wizardPageSQL
            //// 
            this.wizardPageSQL.Controls.Add(this.editorControl1);
            this.helpTopicProvider.SetHelpFile(this.wizardPageSQL, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageSQL, "");
            this.wizardPageSQL.Name = "wizardPageSQL";
            resources.ApplyResources(this.wizardPageSQL, "wizardPageSQL");
            //// 
            //// editorControl1
            //// 
            this.editorControl1.AllowDrop = true;
            this.editorControl1.AutoList = true;
            resources.ApplyResources(this.editorControl1, "editorControl1");
            this.editorControl1.EditorForm = null;
            this.editorControl1.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editorControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.editorControl1, "");
            this.editorControl1.HighlightDateRangeLabels = false;
            this.editorControl1.HighPerformanceMode = false;
            this.editorControl1.Name = "editorControl1";
            this.editorControl1.ReadOnly = false;
            this.editorControl1.ReplaceContentOnFileDrop = false;
            this.editorControl1.UseGlobalSettings = false;
            //// 
            //// wizardPageBindVars
            //// 
            this.wizardPageBindVars.Controls.Add(this.pcBindVars);
            this.helpTopicProvider.SetHelpFile(this.wizardPageBindVars, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageBindVars, "");
            this.wizardPageBindVars.Name = "wizardPageBindVars";
            resources.ApplyResources(this.wizardPageBindVars, "wizardPageBindVars");
            //// 
            //// pcBindVars
            //// 
            this.pcBindVars.CodeTrl = null;
            this.pcBindVars.DirectionVisible = false;
            resources.ApplyResources(this.pcBindVars, "pcBindVars");
            this.pcBindVars.EditableComment = true;
            this.pcBindVars.EditableDataType = true;
            this.pcBindVars.EditableDirection = true;
            this.pcBindVars.EditableValue = true;
            this.helpTopicProvider.SetHelpFile(this.pcBindVars, "");
            this.helpTopicProvider.SetHelpTopic(this.pcBindVars, "");
            this.pcBindVars.IncludeVisible = false;
            this.pcBindVars.Name = "pcBindVars";
            //// 
            //// wizardPageCredential
            //// 
            this.wizardPageCredential.Controls.Add(this.publishingCredentialControl1);
            this.helpTopicProvider.SetHelpFile(this.wizardPageCredential, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageCredential, "");
            this.wizardPageCredential.Name = "wizardPageCredential";
            resources.ApplyResources(this.wizardPageCredential, "wizardPageCredential");
            //// 
            //// publishingCredentialControl1
            //// 
            resources.ApplyResources(this.publishingCredentialControl1, "publishingCredentialControl1");
            this.publishingCredentialControl1.Domain = "";
            this.helpTopicProvider.SetHelpFile(this.publishingCredentialControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.publishingCredentialControl1, "");
            this.publishingCredentialControl1.MaxExecutionTime = 0;
            this.publishingCredentialControl1.Name = "publishingCredentialControl1";
            this.publishingCredentialControl1.Password = "";
            this.publishingCredentialControl1.Username = "";
            //// 
            //// wizardPagePublishConainers
            //// 
            this.wizardPagePublishConainers.Controls.Add(this.gridControlContainersPublish);
            this.helpTopicProvider.SetHelpFile(this.wizardPagePublishConainers, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPagePublishConainers, "");
            this.wizardPagePublishConainers.Name = "wizardPagePublishConainers";
            resources.ApplyResources(this.wizardPagePublishConainers, "wizardPagePublishConainers");
            //// 
            //// gridControlContainersPublish
            //// 
            resources.ApplyResources(this.gridControlContainersPublish, "gridControlContainersPublish");
            this.helpTopicProvider.SetHelpFile(this.gridControlContainersPublish, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControlContainersPublish, "");
            this.gridControlContainersPublish.MainView = this.containersGridView;
            this.gridControlContainersPublish.Name = "gridControlContainersPublish";
            this.gridControlContainersPublish.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.containersGridView});
            //// 
            //// containersGridView
            //// 
            this.globalImageListManager.SetGlobalImages(this.containersGridView, null);
            this.containersGridView.GridControl = this.gridControlContainersPublish;
            this.containersGridView.Name = "containersGridView";
            this.containersGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.containersGridView_CustomDrawCell);
            this.containersGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView1_ValidatingEditor);
            //// 
            //// errorProvider
            //// 
            this.errorProvider.ContainerControl = this;
            //// 
            //// PublishingWizardAero
            //// 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.wizardControlPublish);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PublishingWizardAero";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PublishingWizardAero_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControlPublish)).EndInit();
            this.wizardControlPublish.ResumeLayout(false);
            this.welcomeWizardPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelSummary)).EndInit();
            this.panelSummary.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDestinationOptions)).EndInit();
            this.grpDestinationOptions.ResumeLayout(false);
            this.grpDestinationOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeConnection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEditFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMappingDetails)).EndInit();
            this.grpMappingDetails.ResumeLayout(false);
            this.grpMappingDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeObjectName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAppend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pePublishTypeTooltip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPublishType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOverwrite.Properties)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peWorkbookWarning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDetails)).EndInit();
            this.pnlDetails.ResumeLayout(false);
            this.pnlDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peIndexWarning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peSharingWaring.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEmailNotifications.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peCredentialsWarning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peFTPwarning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTestRunScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditDescription.Properties)).EndInit();
            this.wizardPageSharing.ResumeLayout(false);
            this.wizardPageSnapshotRefresh.ResumeLayout(false);
            this.wizardPageAuthentication.ResumeLayout(false);
            this.wizardPageIndexing.ResumeLayout(false);
            this.wizardPageSQL.ResumeLayout(false);
            this.wizardPageBindVars.ResumeLayout(false);
            this.wizardPageCredential.ResumeLayout(false);
            this.wizardPagePublishConainers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlContainersPublish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.containersGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
