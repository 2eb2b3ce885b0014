namespace Quest.Toad.SAP
{
    partial class SAConnectionControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Dispose also non-managed resources.</param>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SAConnectionControl));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            this.xtraTabControlAdvanced = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageLogin = new DevExpress.XtraTab.XtraTabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.cbeCharSet = new DevExpress.XtraEditors.ComboBoxEdit();
            this.teDatabase = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.teEngine = new DevExpress.XtraEditors.TextEdit();
            this.cbBroadcast = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.editCtrlPassword = new DevExpress.XtraEditors.TextEdit();
            this.editCtrlUser = new DevExpress.XtraEditors.TextEdit();
            this.lblPassword = new System.Windows.Forms.Label();
            this.tePort = new DevExpress.XtraEditors.TextEdit();
            this.teServer = new DevExpress.XtraEditors.TextEdit();
            this.lPort = new System.Windows.Forms.Label();
            this.lblLogin = new System.Windows.Forms.Label();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageOptions = new DevExpress.XtraTab.XtraTabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbFips = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbEncryption = new DevExpress.XtraEditors.ComboBoxEdit();
            this.beCertificate = new DevExpress.XtraEditors.ButtonEdit();
            this.cbeKerberos = new DevExpress.XtraEditors.ComboBoxEdit();
            this.beLibraryPath = new DevExpress.XtraEditors.ButtonEdit();
            this.lblIsKerberos = new System.Windows.Forms.Label();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageBulkLoad = new DevExpress.XtraTab.XtraTabPage();
            this.ceEnable = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPageOdbc = new DevExpress.XtraTab.XtraTabPage();
            this.groupControlODBCDriver = new DevExpress.XtraEditors.GroupControl();
            this.toadLabelODBCDriver = new Quest.Toad.Controls.ToadLabel();
            this.odbcDriversCombo1 = new Quest.Toad.ConnectionManager.OdbcDriversCombo();
            this.toadLabelDefaultOdbcDriver = new Quest.Toad.Controls.ToadLabel();
            this.ofdGssApiLocation = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlAdvanced)).BeginInit();
            this.xtraTabControlAdvanced.SuspendLayout();
            this.xtraTabPageLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeCharSet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teEngine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbBroadcast.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teServer.Properties)).BeginInit();
            this.xtraTabPageOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbFips.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEncryption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beCertificate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeKerberos.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLibraryPath.Properties)).BeginInit();
            this.xtraTabPageBulkLoad.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnable.Properties)).BeginInit();
            this.xtraTabPageOdbc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlODBCDriver)).BeginInit();
            this.groupControlODBCDriver.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odbcDriversCombo1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControlAdvanced
            // 
            resources.ApplyResources(this.xtraTabControlAdvanced, "xtraTabControlAdvanced");
            this.globalImageListManager.SetGlobalImages(this.xtraTabControlAdvanced, null);
            this.helpTopicProvider.SetHelpFile(this.xtraTabControlAdvanced, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControlAdvanced, "");
            this.xtraTabControlAdvanced.Name = "xtraTabControlAdvanced";
            this.xtraTabControlAdvanced.SelectedTabPage = this.xtraTabPageLogin;
            this.xtraTabControlAdvanced.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageLogin,
            this.xtraTabPageOptions,
            this.xtraTabPageBulkLoad,
            this.xtraTabPageOdbc});
            // 
            // xtraTabPageLogin
            // 
            this.xtraTabPageLogin.Controls.Add(this.label3);
            this.xtraTabPageLogin.Controls.Add(this.cbeCharSet);
            this.xtraTabPageLogin.Controls.Add(this.teDatabase);
            this.xtraTabPageLogin.Controls.Add(this.label2);
            this.xtraTabPageLogin.Controls.Add(this.teEngine);
            this.xtraTabPageLogin.Controls.Add(this.cbBroadcast);
            this.xtraTabPageLogin.Controls.Add(this.label1);
            this.xtraTabPageLogin.Controls.Add(this.lblServer);
            this.xtraTabPageLogin.Controls.Add(this.editCtrlPassword);
            this.xtraTabPageLogin.Controls.Add(this.editCtrlUser);
            this.xtraTabPageLogin.Controls.Add(this.lblPassword);
            this.xtraTabPageLogin.Controls.Add(this.tePort);
            this.xtraTabPageLogin.Controls.Add(this.teServer);
            this.xtraTabPageLogin.Controls.Add(this.lPort);
            this.xtraTabPageLogin.Controls.Add(this.lblLogin);
            this.xtraTabPageLogin.Controls.Add(this.labelControl1);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPageLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPageLogin, "");
            this.xtraTabPageLogin.Name = "xtraTabPageLogin";
            resources.ApplyResources(this.xtraTabPageLogin, "xtraTabPageLogin");
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.helpTopicProvider.SetHelpFile(this.label3, "");
            this.helpTopicProvider.SetHelpTopic(this.label3, "");
            this.label3.Name = "label3";
            // 
            // cbeCharSet
            // 
            resources.ApplyResources(this.cbeCharSet, "cbeCharSet");
            this.helpTopicProvider.SetHelpFile(this.cbeCharSet, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeCharSet, "Connection_Manager\\Create_Sybase_Connections.htm");
            this.cbeCharSet.Name = "cbeCharSet";
            this.cbeCharSet.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeCharSet.Properties.Buttons"))))});
            this.cbeCharSet.ToolTipController = this.toolTip;
            // 
            // teDatabase
            // 
            resources.ApplyResources(this.teDatabase, "teDatabase");
            this.helpTopicProvider.SetHelpFile(this.teDatabase, "");
            this.helpTopicProvider.SetHelpTopic(this.teDatabase, "");
            this.teDatabase.Name = "teDatabase";
            this.teDatabase.Properties.NullText = resources.GetString("teDatabase.Properties.NullText");
            this.teDatabase.ToolTipController = this.toolTip;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Name = "label2";
            // 
            // teEngine
            // 
            resources.ApplyResources(this.teEngine, "teEngine");
            this.helpTopicProvider.SetHelpFile(this.teEngine, "");
            this.helpTopicProvider.SetHelpTopic(this.teEngine, "");
            this.teEngine.Name = "teEngine";
            this.teEngine.ToolTipController = this.toolTip;
            // 
            // cbBroadcast
            // 
            resources.ApplyResources(this.cbBroadcast, "cbBroadcast");
            this.helpTopicProvider.SetHelpFile(this.cbBroadcast, "");
            this.helpTopicProvider.SetHelpTopic(this.cbBroadcast, "");
            this.cbBroadcast.Name = "cbBroadcast";
            this.cbBroadcast.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbBroadcast.Properties.Buttons"))))});
            this.cbBroadcast.Properties.Items.AddRange(new object[] {
            resources.GetString("cbBroadcast.Properties.Items"),
            resources.GetString("cbBroadcast.Properties.Items1"),
            resources.GetString("cbBroadcast.Properties.Items2")});
            this.cbBroadcast.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbBroadcast.SelectedValueChanged += new System.EventHandler(this.cbBroadcast_SelectedValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            // 
            // lblServer
            // 
            resources.ApplyResources(this.lblServer, "lblServer");
            this.helpTopicProvider.SetHelpFile(this.lblServer, "");
            this.helpTopicProvider.SetHelpTopic(this.lblServer, "");
            this.lblServer.Name = "lblServer";
            // 
            // editCtrlPassword
            // 
            resources.ApplyResources(this.editCtrlPassword, "editCtrlPassword");
            this.helpTopicProvider.SetHelpFile(this.editCtrlPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlPassword, "");
            this.editCtrlPassword.Name = "editCtrlPassword";
            this.editCtrlPassword.Properties.PasswordChar = '*';
            this.editCtrlPassword.ToolTipController = this.toolTip;
            // 
            // editCtrlUser
            // 
            resources.ApplyResources(this.editCtrlUser, "editCtrlUser");
            this.helpTopicProvider.SetHelpFile(this.editCtrlUser, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlUser, "");
            this.editCtrlUser.Name = "editCtrlUser";
            this.editCtrlUser.ToolTipController = this.toolTip;
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.helpTopicProvider.SetHelpFile(this.lblPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.lblPassword, "");
            this.lblPassword.Name = "lblPassword";
            // 
            // tePort
            // 
            resources.ApplyResources(this.tePort, "tePort");
            this.helpTopicProvider.SetHelpFile(this.tePort, "");
            this.helpTopicProvider.SetHelpTopic(this.tePort, "");
            this.tePort.Name = "tePort";
            this.tePort.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.tePort.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tePort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tePort.Properties.Mask.EditMask = resources.GetString("tePort.Properties.Mask.EditMask");
            this.tePort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("tePort.Properties.Mask.MaskType")));
            this.tePort.ToolTipController = this.toolTip;
            // 
            // teServer
            // 
            resources.ApplyResources(this.teServer, "teServer");
            this.helpTopicProvider.SetHelpFile(this.teServer, "");
            this.helpTopicProvider.SetHelpTopic(this.teServer, "");
            this.teServer.Name = "teServer";
            this.teServer.Properties.Mask.EditMask = resources.GetString("teServer.Properties.Mask.EditMask");
            this.teServer.ToolTipController = this.toolTip;
            // 
            // lPort
            // 
            resources.ApplyResources(this.lPort, "lPort");
            this.helpTopicProvider.SetHelpFile(this.lPort, "");
            this.helpTopicProvider.SetHelpTopic(this.lPort, "");
            this.lPort.Name = "lPort";
            // 
            // lblLogin
            // 
            resources.ApplyResources(this.lblLogin, "lblLogin");
            this.helpTopicProvider.SetHelpFile(this.lblLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLogin, "");
            this.lblLogin.Name = "lblLogin";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // xtraTabPageOptions
            // 
            this.xtraTabPageOptions.Controls.Add(this.label6);
            this.xtraTabPageOptions.Controls.Add(this.label5);
            this.xtraTabPageOptions.Controls.Add(this.label4);
            this.xtraTabPageOptions.Controls.Add(this.cbFips);
            this.xtraTabPageOptions.Controls.Add(this.cbEncryption);
            this.xtraTabPageOptions.Controls.Add(this.beCertificate);
            this.xtraTabPageOptions.Controls.Add(this.cbeKerberos);
            this.xtraTabPageOptions.Controls.Add(this.beLibraryPath);
            this.xtraTabPageOptions.Controls.Add(this.lblIsKerberos);
            this.xtraTabPageOptions.Controls.Add(this.labelControl2);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPageOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPageOptions, "");
            this.xtraTabPageOptions.Name = "xtraTabPageOptions";
            resources.ApplyResources(this.xtraTabPageOptions, "xtraTabPageOptions");
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.helpTopicProvider.SetHelpFile(this.label6, "");
            this.helpTopicProvider.SetHelpTopic(this.label6, "");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.helpTopicProvider.SetHelpFile(this.label5, "");
            this.helpTopicProvider.SetHelpTopic(this.label5, "");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.helpTopicProvider.SetHelpFile(this.label4, "");
            this.helpTopicProvider.SetHelpTopic(this.label4, "");
            this.label4.Name = "label4";
            // 
            // cbFips
            // 
            resources.ApplyResources(this.cbFips, "cbFips");
            this.helpTopicProvider.SetHelpFile(this.cbFips, "");
            this.helpTopicProvider.SetHelpTopic(this.cbFips, "");
            this.cbFips.Name = "cbFips";
            this.cbFips.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbFips.Properties.Buttons"))))});
            this.cbFips.Properties.Items.AddRange(new object[] {
            resources.GetString("cbFips.Properties.Items"),
            resources.GetString("cbFips.Properties.Items1")});
            this.cbFips.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbFips.SelectedValueChanged += new System.EventHandler(this.cbFips_SelectedValueChanged);
            // 
            // cbEncryption
            // 
            resources.ApplyResources(this.cbEncryption, "cbEncryption");
            this.helpTopicProvider.SetHelpFile(this.cbEncryption, "");
            this.helpTopicProvider.SetHelpTopic(this.cbEncryption, "");
            this.cbEncryption.Name = "cbEncryption";
            this.cbEncryption.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbEncryption.Properties.Buttons"))))});
            this.cbEncryption.Properties.Items.AddRange(new object[] {
            resources.GetString("cbEncryption.Properties.Items"),
            resources.GetString("cbEncryption.Properties.Items1"),
            resources.GetString("cbEncryption.Properties.Items2")});
            this.cbEncryption.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbEncryption.SelectedValueChanged += new System.EventHandler(this.cbEncryption_SelectedValueChanged);
            // 
            // beCertificate
            // 
            resources.ApplyResources(this.beCertificate, "beCertificate");
            this.helpTopicProvider.SetHelpFile(this.beCertificate, "");
            this.helpTopicProvider.SetHelpTopic(this.beCertificate, "");
            this.beCertificate.EditValueChanged += new System.EventHandler(this.beCertificate_EditValueChanged);
            this.beCertificate.Name = "beCertificate";
            this.beCertificate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("beCertificate.Properties.Buttons"))), resources.GetString("beCertificate.Properties.Buttons1"), ((int)(resources.GetObject("beCertificate.Properties.Buttons2"))), ((bool)(resources.GetObject("beCertificate.Properties.Buttons3"))), ((bool)(resources.GetObject("beCertificate.Properties.Buttons4"))), ((bool)(resources.GetObject("beCertificate.Properties.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, resources.GetString("beCertificate.Properties.Buttons6"), resources.GetObject("beCertificate.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("beCertificate.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("beCertificate.Properties.Buttons9"))))});
            this.beCertificate.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beCertificate_ButtonClick);
            // 
            // cbeKerberos
            // 
            resources.ApplyResources(this.cbeKerberos, "cbeKerberos");
            this.helpTopicProvider.SetHelpFile(this.cbeKerberos, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeKerberos, "");
            this.cbeKerberos.Name = "cbeKerberos";
            this.cbeKerberos.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeKerberos.Properties.Buttons"))))});
            this.cbeKerberos.Properties.Items.AddRange(new object[] {
            resources.GetString("cbeKerberos.Properties.Items"),
            resources.GetString("cbeKerberos.Properties.Items1"),
            resources.GetString("cbeKerberos.Properties.Items2"),
            resources.GetString("cbeKerberos.Properties.Items3")});
            this.cbeKerberos.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // beLibraryPath
            // 
            resources.ApplyResources(this.beLibraryPath, "beLibraryPath");
            this.helpTopicProvider.SetHelpFile(this.beLibraryPath, "");
            this.helpTopicProvider.SetHelpTopic(this.beLibraryPath, "");
            this.beLibraryPath.Name = "beLibraryPath";
            this.beLibraryPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("beLibraryPath.Properties.Buttons"))), resources.GetString("beLibraryPath.Properties.Buttons1"), ((int)(resources.GetObject("beLibraryPath.Properties.Buttons2"))), ((bool)(resources.GetObject("beLibraryPath.Properties.Buttons3"))), ((bool)(resources.GetObject("beLibraryPath.Properties.Buttons4"))), ((bool)(resources.GetObject("beLibraryPath.Properties.Buttons5"))), editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, resources.GetString("beLibraryPath.Properties.Buttons6"), resources.GetObject("beLibraryPath.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("beLibraryPath.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("beLibraryPath.Properties.Buttons9"))))});
            this.beLibraryPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beLibraryPath_ButtonClick);
            // 
            // lblIsKerberos
            // 
            resources.ApplyResources(this.lblIsKerberos, "lblIsKerberos");
            this.helpTopicProvider.SetHelpFile(this.lblIsKerberos, "");
            this.helpTopicProvider.SetHelpTopic(this.lblIsKerberos, "");
            this.lblIsKerberos.Name = "lblIsKerberos";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // xtraTabPageBulkLoad
            // 
            this.xtraTabPageBulkLoad.Controls.Add(this.ceEnable);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPageBulkLoad, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPageBulkLoad, "");
            this.xtraTabPageBulkLoad.Name = "xtraTabPageBulkLoad";
            resources.ApplyResources(this.xtraTabPageBulkLoad, "xtraTabPageBulkLoad");
            // 
            // ceEnable
            // 
            resources.ApplyResources(this.ceEnable, "ceEnable");
            this.helpTopicProvider.SetHelpFile(this.ceEnable, "");
            this.helpTopicProvider.SetHelpTopic(this.ceEnable, "");
            this.ceEnable.Name = "ceEnable";
            this.ceEnable.Properties.Caption = resources.GetString("ceEnable.Properties.Caption");
            this.ceEnable.CheckedChanged += new System.EventHandler(this.ceEnable_CheckedChanged);
            // 
            // xtraTabPageOdbc
            // 
            this.xtraTabPageOdbc.Controls.Add(this.groupControlODBCDriver);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPageOdbc, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPageOdbc, "");
            this.xtraTabPageOdbc.Name = "xtraTabPageOdbc";
            resources.ApplyResources(this.xtraTabPageOdbc, "xtraTabPageOdbc");
            // 
            // groupControlODBCDriver
            // 
            resources.ApplyResources(this.groupControlODBCDriver, "groupControlODBCDriver");
            this.groupControlODBCDriver.Controls.Add(this.toadLabelODBCDriver);
            this.groupControlODBCDriver.Controls.Add(this.odbcDriversCombo1);
            this.groupControlODBCDriver.Controls.Add(this.toadLabelDefaultOdbcDriver);
            this.globalImageListManager.SetGlobalImages(this.groupControlODBCDriver, null);
            this.helpTopicProvider.SetHelpFile(this.groupControlODBCDriver, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControlODBCDriver, "");
            this.groupControlODBCDriver.Name = "groupControlODBCDriver";
            // 
            // toadLabelODBCDriver
            // 
            resources.ApplyResources(this.toadLabelODBCDriver, "toadLabelODBCDriver");
            this.helpTopicProvider.SetHelpFile(this.toadLabelODBCDriver, "");
            this.helpTopicProvider.SetHelpTopic(this.toadLabelODBCDriver, "");
            this.toadLabelODBCDriver.Name = "toadLabelODBCDriver";
            // 
            // odbcDriversCombo1
            // 
            this.odbcDriversCombo1.Allow64BitODBC = false;
            resources.ApplyResources(this.odbcDriversCombo1, "odbcDriversCombo1");
            this.helpTopicProvider.SetHelpFile(this.odbcDriversCombo1, "");
            this.helpTopicProvider.SetHelpTopic(this.odbcDriversCombo1, "");
            this.odbcDriversCombo1.Name = "odbcDriversCombo1";
            this.odbcDriversCombo1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("odbcDriversCombo1.Properties.Buttons"))))});
            this.odbcDriversCombo1.Properties.Items.AddRange(new object[] {
            resources.GetString("odbcDriversCombo1.Properties.Items"),
            resources.GetString("odbcDriversCombo1.Properties.Items1"),
            resources.GetString("odbcDriversCombo1.Properties.Items2"),
            resources.GetString("odbcDriversCombo1.Properties.Items3"),
            resources.GetString("odbcDriversCombo1.Properties.Items4"),
            resources.GetString("odbcDriversCombo1.Properties.Items5"),
            resources.GetString("odbcDriversCombo1.Properties.Items6"),
            resources.GetString("odbcDriversCombo1.Properties.Items7"),
            resources.GetString("odbcDriversCombo1.Properties.Items8"),
            resources.GetString("odbcDriversCombo1.Properties.Items9"),
            resources.GetString("odbcDriversCombo1.Properties.Items10"),
            resources.GetString("odbcDriversCombo1.Properties.Items11"),
            resources.GetString("odbcDriversCombo1.Properties.Items12"),
            resources.GetString("odbcDriversCombo1.Properties.Items13"),
            resources.GetString("odbcDriversCombo1.Properties.Items14"),
            resources.GetString("odbcDriversCombo1.Properties.Items15"),
            resources.GetString("odbcDriversCombo1.Properties.Items16"),
            resources.GetString("odbcDriversCombo1.Properties.Items17"),
            resources.GetString("odbcDriversCombo1.Properties.Items18"),
            resources.GetString("odbcDriversCombo1.Properties.Items19"),
            resources.GetString("odbcDriversCombo1.Properties.Items20"),
            resources.GetString("odbcDriversCombo1.Properties.Items21"),
            resources.GetString("odbcDriversCombo1.Properties.Items22"),
            resources.GetString("odbcDriversCombo1.Properties.Items23"),
            resources.GetString("odbcDriversCombo1.Properties.Items24"),
            resources.GetString("odbcDriversCombo1.Properties.Items25"),
            resources.GetString("odbcDriversCombo1.Properties.Items26"),
            resources.GetString("odbcDriversCombo1.Properties.Items27"),
            resources.GetString("odbcDriversCombo1.Properties.Items28"),
            resources.GetString("odbcDriversCombo1.Properties.Items29"),
            resources.GetString("odbcDriversCombo1.Properties.Items30"),
            resources.GetString("odbcDriversCombo1.Properties.Items31"),
            resources.GetString("odbcDriversCombo1.Properties.Items32"),
            resources.GetString("odbcDriversCombo1.Properties.Items33"),
            resources.GetString("odbcDriversCombo1.Properties.Items34"),
            resources.GetString("odbcDriversCombo1.Properties.Items35"),
            resources.GetString("odbcDriversCombo1.Properties.Items36"),
            resources.GetString("odbcDriversCombo1.Properties.Items37"),
            resources.GetString("odbcDriversCombo1.Properties.Items38"),
            resources.GetString("odbcDriversCombo1.Properties.Items39"),
            resources.GetString("odbcDriversCombo1.Properties.Items40"),
            resources.GetString("odbcDriversCombo1.Properties.Items41"),
            resources.GetString("odbcDriversCombo1.Properties.Items42"),
            resources.GetString("odbcDriversCombo1.Properties.Items43"),
            resources.GetString("odbcDriversCombo1.Properties.Items44"),
            resources.GetString("odbcDriversCombo1.Properties.Items45"),
            resources.GetString("odbcDriversCombo1.Properties.Items46"),
            resources.GetString("odbcDriversCombo1.Properties.Items47"),
            resources.GetString("odbcDriversCombo1.Properties.Items48"),
            resources.GetString("odbcDriversCombo1.Properties.Items49"),
            resources.GetString("odbcDriversCombo1.Properties.Items50"),
            resources.GetString("odbcDriversCombo1.Properties.Items51"),
            resources.GetString("odbcDriversCombo1.Properties.Items52"),
            resources.GetString("odbcDriversCombo1.Properties.Items53"),
            resources.GetString("odbcDriversCombo1.Properties.Items54"),
            resources.GetString("odbcDriversCombo1.Properties.Items55"),
            resources.GetString("odbcDriversCombo1.Properties.Items56"),
            resources.GetString("odbcDriversCombo1.Properties.Items57"),
            resources.GetString("odbcDriversCombo1.Properties.Items58"),
            resources.GetString("odbcDriversCombo1.Properties.Items59"),
            resources.GetString("odbcDriversCombo1.Properties.Items60"),
            resources.GetString("odbcDriversCombo1.Properties.Items61"),
            resources.GetString("odbcDriversCombo1.Properties.Items62"),
            resources.GetString("odbcDriversCombo1.Properties.Items63"),
            resources.GetString("odbcDriversCombo1.Properties.Items64"),
            resources.GetString("odbcDriversCombo1.Properties.Items65"),
            resources.GetString("odbcDriversCombo1.Properties.Items66"),
            resources.GetString("odbcDriversCombo1.Properties.Items67"),
            resources.GetString("odbcDriversCombo1.Properties.Items68"),
            resources.GetString("odbcDriversCombo1.Properties.Items69"),
            resources.GetString("odbcDriversCombo1.Properties.Items70"),
            resources.GetString("odbcDriversCombo1.Properties.Items71"),
            resources.GetString("odbcDriversCombo1.Properties.Items72"),
            resources.GetString("odbcDriversCombo1.Properties.Items73"),
            resources.GetString("odbcDriversCombo1.Properties.Items74"),
            resources.GetString("odbcDriversCombo1.Properties.Items75"),
            resources.GetString("odbcDriversCombo1.Properties.Items76"),
            resources.GetString("odbcDriversCombo1.Properties.Items77"),
            resources.GetString("odbcDriversCombo1.Properties.Items78"),
            resources.GetString("odbcDriversCombo1.Properties.Items79"),
            resources.GetString("odbcDriversCombo1.Properties.Items80"),
            resources.GetString("odbcDriversCombo1.Properties.Items81"),
            resources.GetString("odbcDriversCombo1.Properties.Items82"),
            resources.GetString("odbcDriversCombo1.Properties.Items83"),
            resources.GetString("odbcDriversCombo1.Properties.Items84"),
            resources.GetString("odbcDriversCombo1.Properties.Items85"),
            resources.GetString("odbcDriversCombo1.Properties.Items86"),
            resources.GetString("odbcDriversCombo1.Properties.Items87"),
            resources.GetString("odbcDriversCombo1.Properties.Items88"),
            resources.GetString("odbcDriversCombo1.Properties.Items89"),
            resources.GetString("odbcDriversCombo1.Properties.Items90"),
            resources.GetString("odbcDriversCombo1.Properties.Items91"),
            resources.GetString("odbcDriversCombo1.Properties.Items92"),
            resources.GetString("odbcDriversCombo1.Properties.Items93"),
            resources.GetString("odbcDriversCombo1.Properties.Items94"),
            resources.GetString("odbcDriversCombo1.Properties.Items95"),
            resources.GetString("odbcDriversCombo1.Properties.Items96"),
            resources.GetString("odbcDriversCombo1.Properties.Items97"),
            resources.GetString("odbcDriversCombo1.Properties.Items98"),
            resources.GetString("odbcDriversCombo1.Properties.Items99"),
            resources.GetString("odbcDriversCombo1.Properties.Items100"),
            resources.GetString("odbcDriversCombo1.Properties.Items101"),
            resources.GetString("odbcDriversCombo1.Properties.Items102"),
            resources.GetString("odbcDriversCombo1.Properties.Items103"),
            resources.GetString("odbcDriversCombo1.Properties.Items104"),
            resources.GetString("odbcDriversCombo1.Properties.Items105"),
            resources.GetString("odbcDriversCombo1.Properties.Items106"),
            resources.GetString("odbcDriversCombo1.Properties.Items107"),
            resources.GetString("odbcDriversCombo1.Properties.Items108"),
            resources.GetString("odbcDriversCombo1.Properties.Items109"),
            resources.GetString("odbcDriversCombo1.Properties.Items110"),
            resources.GetString("odbcDriversCombo1.Properties.Items111"),
            resources.GetString("odbcDriversCombo1.Properties.Items112"),
            resources.GetString("odbcDriversCombo1.Properties.Items113"),
            resources.GetString("odbcDriversCombo1.Properties.Items114"),
            resources.GetString("odbcDriversCombo1.Properties.Items115"),
            resources.GetString("odbcDriversCombo1.Properties.Items116"),
            resources.GetString("odbcDriversCombo1.Properties.Items117"),
            resources.GetString("odbcDriversCombo1.Properties.Items118"),
            resources.GetString("odbcDriversCombo1.Properties.Items119"),
            resources.GetString("odbcDriversCombo1.Properties.Items120"),
            resources.GetString("odbcDriversCombo1.Properties.Items121"),
            resources.GetString("odbcDriversCombo1.Properties.Items122"),
            resources.GetString("odbcDriversCombo1.Properties.Items123"),
            resources.GetString("odbcDriversCombo1.Properties.Items124"),
            resources.GetString("odbcDriversCombo1.Properties.Items125"),
            resources.GetString("odbcDriversCombo1.Properties.Items126"),
            resources.GetString("odbcDriversCombo1.Properties.Items127"),
            resources.GetString("odbcDriversCombo1.Properties.Items128"),
            resources.GetString("odbcDriversCombo1.Properties.Items129"),
            resources.GetString("odbcDriversCombo1.Properties.Items130"),
            resources.GetString("odbcDriversCombo1.Properties.Items131"),
            resources.GetString("odbcDriversCombo1.Properties.Items132"),
            resources.GetString("odbcDriversCombo1.Properties.Items133"),
            resources.GetString("odbcDriversCombo1.Properties.Items134"),
            resources.GetString("odbcDriversCombo1.Properties.Items135"),
            resources.GetString("odbcDriversCombo1.Properties.Items136"),
            resources.GetString("odbcDriversCombo1.Properties.Items137"),
            resources.GetString("odbcDriversCombo1.Properties.Items138"),
            resources.GetString("odbcDriversCombo1.Properties.Items139"),
            resources.GetString("odbcDriversCombo1.Properties.Items140"),
            resources.GetString("odbcDriversCombo1.Properties.Items141"),
            resources.GetString("odbcDriversCombo1.Properties.Items142"),
            resources.GetString("odbcDriversCombo1.Properties.Items143"),
            resources.GetString("odbcDriversCombo1.Properties.Items144"),
            resources.GetString("odbcDriversCombo1.Properties.Items145"),
            resources.GetString("odbcDriversCombo1.Properties.Items146"),
            resources.GetString("odbcDriversCombo1.Properties.Items147"),
            resources.GetString("odbcDriversCombo1.Properties.Items148"),
            resources.GetString("odbcDriversCombo1.Properties.Items149"),
            resources.GetString("odbcDriversCombo1.Properties.Items150"),
            resources.GetString("odbcDriversCombo1.Properties.Items151"),
            resources.GetString("odbcDriversCombo1.Properties.Items152"),
            resources.GetString("odbcDriversCombo1.Properties.Items153"),
            resources.GetString("odbcDriversCombo1.Properties.Items154"),
            resources.GetString("odbcDriversCombo1.Properties.Items155"),
            resources.GetString("odbcDriversCombo1.Properties.Items156"),
            resources.GetString("odbcDriversCombo1.Properties.Items157"),
            resources.GetString("odbcDriversCombo1.Properties.Items158"),
            resources.GetString("odbcDriversCombo1.Properties.Items159"),
            resources.GetString("odbcDriversCombo1.Properties.Items160"),
            resources.GetString("odbcDriversCombo1.Properties.Items161"),
            resources.GetString("odbcDriversCombo1.Properties.Items162"),
            resources.GetString("odbcDriversCombo1.Properties.Items163"),
            resources.GetString("odbcDriversCombo1.Properties.Items164"),
            resources.GetString("odbcDriversCombo1.Properties.Items165"),
            resources.GetString("odbcDriversCombo1.Properties.Items166"),
            resources.GetString("odbcDriversCombo1.Properties.Items167"),
            resources.GetString("odbcDriversCombo1.Properties.Items168"),
            resources.GetString("odbcDriversCombo1.Properties.Items169"),
            resources.GetString("odbcDriversCombo1.Properties.Items170"),
            resources.GetString("odbcDriversCombo1.Properties.Items171"),
            resources.GetString("odbcDriversCombo1.Properties.Items172"),
            resources.GetString("odbcDriversCombo1.Properties.Items173"),
            resources.GetString("odbcDriversCombo1.Properties.Items174")});
            this.odbcDriversCombo1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.odbcDriversCombo1.SelectedIndexChanged += new System.EventHandler(this.odbcDriversCombo1_SelectedIndexChanged);
            // 
            // toadLabelDefaultOdbcDriver
            // 
            resources.ApplyResources(this.toadLabelDefaultOdbcDriver, "toadLabelDefaultOdbcDriver");
            this.helpTopicProvider.SetHelpFile(this.toadLabelDefaultOdbcDriver, "");
            this.helpTopicProvider.SetHelpTopic(this.toadLabelDefaultOdbcDriver, "");
            this.toadLabelDefaultOdbcDriver.Name = "toadLabelDefaultOdbcDriver";
            // 
            // ofdGssApiLocation
            // 
            resources.ApplyResources(this.ofdGssApiLocation, "ofdGssApiLocation");
            this.ofdGssApiLocation.RestoreDirectory = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.xtraTabControlAdvanced);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "Connection_Manager\\Create_Sybase_Connections.htm");
            this.Name = "SAConnectionControl";
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlAdvanced)).EndInit();
            this.xtraTabControlAdvanced.ResumeLayout(false);
            this.xtraTabPageLogin.ResumeLayout(false);
            this.xtraTabPageLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeCharSet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teEngine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbBroadcast.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teServer.Properties)).EndInit();
            this.xtraTabPageOptions.ResumeLayout(false);
            this.xtraTabPageOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbFips.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEncryption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beCertificate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeKerberos.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLibraryPath.Properties)).EndInit();
            this.xtraTabPageBulkLoad.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceEnable.Properties)).EndInit();
            this.xtraTabPageOdbc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControlODBCDriver)).EndInit();
            this.groupControlODBCDriver.ResumeLayout(false);
            this.groupControlODBCDriver.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odbcDriversCombo1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xtraTabControlAdvanced;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageLogin;
        private Quest.Toad.ConnectionManager.OdbcDriversCombo odbcDriversCombo1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageOdbc;
        private Quest.Toad.Controls.ToadLabel toadLabelDefaultOdbcDriver;
        private DevExpress.XtraEditors.GroupControl groupControlODBCDriver;
        private Quest.Toad.Controls.ToadLabel toadLabelODBCDriver;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageBulkLoad;
        private DevExpress.XtraEditors.CheckEdit ceEnable;
        private System.Windows.Forms.OpenFileDialog ofdGssApiLocation;
        private DevExpress.XtraEditors.TextEdit teDatabase;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit teEngine;
        private DevExpress.XtraEditors.ComboBoxEdit cbBroadcast;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblServer;
        private DevExpress.XtraEditors.TextEdit editCtrlPassword;
        private DevExpress.XtraEditors.TextEdit editCtrlUser;
        private System.Windows.Forms.Label lblPassword;
        private DevExpress.XtraEditors.TextEdit tePort;
        private DevExpress.XtraEditors.TextEdit teServer;
        private System.Windows.Forms.Label lPort;
        private System.Windows.Forms.Label lblLogin;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.ComboBoxEdit cbeCharSet;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageOptions;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.ComboBoxEdit cbFips;
        private DevExpress.XtraEditors.ComboBoxEdit cbEncryption;
        private DevExpress.XtraEditors.ButtonEdit beCertificate;
        private DevExpress.XtraEditors.ComboBoxEdit cbeKerberos;
        private DevExpress.XtraEditors.ButtonEdit beLibraryPath;
        private System.Windows.Forms.Label lblIsKerberos;
        private DevExpress.XtraEditors.LabelControl labelControl2;
    }
}
