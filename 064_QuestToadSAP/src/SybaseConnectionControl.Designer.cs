using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Controls;

namespace Quest.Toad.SAP
{
    public sealed partial class SybaseConnectionControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private XtraTabControl xtraTabControlAdvanced;
        private XtraTabPage xtraTabPageLogin;
        private XtraTabPage xtraTabPageOdbc;
        private TextEdit teHost;
        private TextEdit tePort;
        private Label lPort;
        private ComboBoxEdit cbxSchema;
        private Label lblDatabase;
        private TextEdit editCtrlUser;
        private TextEdit editCtrlPassword;
        private Label lblPassword;
        private Label lblLogin;
        private Label lblServer;
        private OdbcDriversCombo odbcDriversCombo1;
        private ToadLabel toadLabelDefaultOdbcDriver;
        private GroupControl groupControlODBCDriver;
        private ToadLabel toadLabelODBCDriver;
        private ComboBoxEdit cbeServers;
        private Label label2;
        private XtraTabPage xtraTabPageBulkLoad;
        private LabelControl labelMode;
        private CheckEdit ceEnable;
        private ComboBoxEdit cbMode;
        private CheckEdit ceEncryPwd;
        private CheckEdit ckKerberos;
        private Label lbKeberosClient;
        private ComboBoxEdit comboBoxKerberosClient;
        private Label lbServerPrincipal;
        private XtraTabPage xtraTabPageOptions;
        private ToadSpinEdit seTextSize;
        private LabelControl labelControl1;
        private ButtonEdit beCertPath;
        private ToadLabel certLabel;
        private CheckEdit ceSSL;
        private TextEdit teServerPrincipal;
        private LabelControl labelUserPrincipal;
        private TextEdit teUserPrincipal;
        private CheckEdit chkIgnoreErrors;
        private Label label1;
        private ComboBoxEdit cbeCharSet;
        private TextEdit txLanguage;
        private Label label3;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))            
                components.Dispose();            

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(SybaseConnectionControl));
            SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.xtraTabControlAdvanced = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageLogin = new DevExpress.XtraTab.XtraTabPage();
            this.teUserPrincipal = new DevExpress.XtraEditors.TextEdit();
            this.labelUserPrincipal = new DevExpress.XtraEditors.LabelControl();
            this.lbServerPrincipal = new System.Windows.Forms.Label();
            this.comboBoxKerberosClient = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbKeberosClient = new System.Windows.Forms.Label();
            this.ckKerberos = new DevExpress.XtraEditors.CheckEdit();
            this.ceEncryPwd = new DevExpress.XtraEditors.CheckEdit();
            this.cbeServers = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.teHost = new DevExpress.XtraEditors.TextEdit();
            this.tePort = new DevExpress.XtraEditors.TextEdit();
            this.lPort = new System.Windows.Forms.Label();
            this.cbxSchema = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.editCtrlUser = new DevExpress.XtraEditors.TextEdit();
            this.editCtrlPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblLogin = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.teServerPrincipal = new DevExpress.XtraEditors.TextEdit();
            this.xtraTabPageOptions = new DevExpress.XtraTab.XtraTabPage();
            this.chkIgnoreErrors = new DevExpress.XtraEditors.CheckEdit();
            this.seTextSize = new Quest.Toad.Controls.ToadSpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.beCertPath = new DevExpress.XtraEditors.ButtonEdit();
            this.certLabel = new Quest.Toad.Controls.ToadLabel();
            this.ceSSL = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPageBulkLoad = new DevExpress.XtraTab.XtraTabPage();
            this.cbMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelMode = new DevExpress.XtraEditors.LabelControl();
            this.ceEnable = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPageOdbc = new DevExpress.XtraTab.XtraTabPage();
            this.groupControlODBCDriver = new DevExpress.XtraEditors.GroupControl();
            this.toadLabelODBCDriver = new Quest.Toad.Controls.ToadLabel();
            this.odbcDriversCombo1 = new Quest.Toad.ConnectionManager.OdbcDriversCombo();
            this.toadLabelDefaultOdbcDriver = new Quest.Toad.Controls.ToadLabel();
            this.cbeCharSet = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txLanguage = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlAdvanced)).BeginInit();
            this.xtraTabControlAdvanced.SuspendLayout();
            this.xtraTabPageLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teUserPrincipal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxKerberosClient.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckKerberos.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEncryPwd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeServers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teServerPrincipal.Properties)).BeginInit();
            this.xtraTabPageOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreErrors.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTextSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beCertPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSSL.Properties)).BeginInit();
            this.xtraTabPageBulkLoad.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnable.Properties)).BeginInit();
            this.xtraTabPageOdbc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlODBCDriver)).BeginInit();
            this.groupControlODBCDriver.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odbcDriversCombo1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeCharSet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txLanguage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControlAdvanced
            // 
            resources.ApplyResources(this.xtraTabControlAdvanced, "xtraTabControlAdvanced");
            this.globalImageListManager.SetGlobalImages(this.xtraTabControlAdvanced);
            this.helpTopicProvider.SetHelpFile(this.xtraTabControlAdvanced, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControlAdvanced, "");
            this.xtraTabControlAdvanced.Name = "xtraTabControlAdvanced";
            this.xtraTabControlAdvanced.SelectedTabPage = this.xtraTabPageLogin;
            this.xtraTabControlAdvanced.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]
            {
            this.xtraTabPageLogin,
            this.xtraTabPageOptions,
            this.xtraTabPageBulkLoad,
            this.xtraTabPageOdbc
            });
            // 
            // xtraTabPageLogin
            // 
            this.xtraTabPageLogin.Controls.Add(this.teUserPrincipal);
            this.xtraTabPageLogin.Controls.Add(this.labelUserPrincipal);
            this.xtraTabPageLogin.Controls.Add(this.lbServerPrincipal);
            this.xtraTabPageLogin.Controls.Add(this.comboBoxKerberosClient);
            this.xtraTabPageLogin.Controls.Add(this.lbKeberosClient);
            this.xtraTabPageLogin.Controls.Add(this.ckKerberos);
            this.xtraTabPageLogin.Controls.Add(this.ceEncryPwd);
            this.xtraTabPageLogin.Controls.Add(this.cbeServers);
            this.xtraTabPageLogin.Controls.Add(this.label2);
            this.xtraTabPageLogin.Controls.Add(this.label1);
            this.xtraTabPageLogin.Controls.Add(this.teHost);
            this.xtraTabPageLogin.Controls.Add(this.tePort);
            this.xtraTabPageLogin.Controls.Add(this.lPort);
            this.xtraTabPageLogin.Controls.Add(this.cbxSchema);
            this.xtraTabPageLogin.Controls.Add(this.lblDatabase);
            this.xtraTabPageLogin.Controls.Add(this.editCtrlUser);
            this.xtraTabPageLogin.Controls.Add(this.editCtrlPassword);
            this.xtraTabPageLogin.Controls.Add(this.lblPassword);
            this.xtraTabPageLogin.Controls.Add(this.lblLogin);
            this.xtraTabPageLogin.Controls.Add(this.lblServer);
            this.xtraTabPageLogin.Controls.Add(this.cbeCharSet);
            this.xtraTabPageLogin.Controls.Add(this.teServerPrincipal);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPageLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPageLogin, "");
            this.xtraTabPageLogin.Name = "xtraTabPageLogin";
            resources.ApplyResources(this.xtraTabPageLogin, "xtraTabPageLogin");
            // 
            // teUserPrincipal
            // 
            resources.ApplyResources(this.teUserPrincipal, "teUserPrincipal");
            this.helpTopicProvider.SetHelpFile(this.teUserPrincipal, "");
            this.helpTopicProvider.SetHelpTopic(this.teUserPrincipal, "");
            this.teUserPrincipal.Name = "teUserPrincipal";
            this.teUserPrincipal.EditValueChanged += new System.EventHandler(this.fireChangeEvent);
            // 
            // labelUserPrincipal
            // 
            this.helpTopicProvider.SetHelpFile(this.labelUserPrincipal, "");
            this.helpTopicProvider.SetHelpTopic(this.labelUserPrincipal, "");
            resources.ApplyResources(this.labelUserPrincipal, "labelUserPrincipal");
            this.labelUserPrincipal.Name = "labelUserPrincipal";
            // 
            // lbServerPrincipal
            // 
            resources.ApplyResources(this.lbServerPrincipal, "lbServerPrincipal");
            this.helpTopicProvider.SetHelpFile(this.lbServerPrincipal, "");
            this.helpTopicProvider.SetHelpTopic(this.lbServerPrincipal, "");
            this.lbServerPrincipal.Name = "lbServerPrincipal";
            // 
            // comboBoxKerberosClient
            // 
            resources.ApplyResources(this.comboBoxKerberosClient, "comboBoxKerberosClient");
            this.helpTopicProvider.SetHelpFile(this.comboBoxKerberosClient, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxKerberosClient, "Connection_Manager\\Create_Sybase_Connections.htm");
            this.comboBoxKerberosClient.Name = "comboBoxKerberosClient";
            this.comboBoxKerberosClient.Properties.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.True;
            this.comboBoxKerberosClient.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxKerberosClient.Properties.Buttons")))),
                });
            this.comboBoxKerberosClient.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxKerberosClient.ToolTipController = this.toolTip;
            this.comboBoxKerberosClient.SelectedIndexChanged += new System.EventHandler(this.fireChangeEvent);
            // 
            // lbKeberosClient
            // 
            resources.ApplyResources(this.lbKeberosClient, "lbKeberosClient");
            this.helpTopicProvider.SetHelpFile(this.lbKeberosClient, "");
            this.helpTopicProvider.SetHelpTopic(this.lbKeberosClient, "");
            this.lbKeberosClient.Name = "lbKeberosClient";
            // 
            // ckKerberos
            // 
            this.helpTopicProvider.SetHelpFile(this.ckKerberos, "");
            this.helpTopicProvider.SetHelpTopic(this.ckKerberos, "");
            resources.ApplyResources(this.ckKerberos, "ckKerberos");
            this.ckKerberos.Name = "ckKerberos";
            this.ckKerberos.Properties.Caption = resources.GetString("ckKerberos.Properties.Caption");
            this.ckKerberos.CheckedChanged += new System.EventHandler(this.ckKerberos_CheckedChanged);
            // 
            // ceEncryPwd
            // 
            this.helpTopicProvider.SetHelpFile(this.ceEncryPwd, "");
            this.helpTopicProvider.SetHelpTopic(this.ceEncryPwd, "");
            resources.ApplyResources(this.ceEncryPwd, "ceEncryPwd");
            this.ceEncryPwd.Name = "ceEncryPwd";
            this.ceEncryPwd.Properties.Caption = resources.GetString("ceEncryPwd.Properties.Caption");
            this.ceEncryPwd.CheckedChanged += new System.EventHandler(this.ceEncryPwd_CheckedChanged);
            // 
            // cbeServers
            // 
            resources.ApplyResources(this.cbeServers, "cbeServers");
            this.helpTopicProvider.SetHelpFile(this.cbeServers, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeServers, "");
            this.cbeServers.Name = "cbeServers";
            this.cbeServers.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeServers.Properties.Buttons")))),
                new EditorButton(),
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeServers.Properties.Buttons1"))), resources.GetString("cbeServers.Properties.Buttons2"), ((int)(resources.GetObject("cbeServers.Properties.Buttons3"))), ((bool)(resources.GetObject("cbeServers.Properties.Buttons4"))), ((bool)(resources.GetObject("cbeServers.Properties.Buttons5"))), ((bool)(resources.GetObject("cbeServers.Properties.Buttons6"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cbeServers.Properties.Buttons7"))), ((System.Drawing.Image)(resources.GetObject("cbeServers.Properties.Buttons8"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("cbeServers.Properties.Buttons9"), resources.GetObject("cbeServers.Properties.Buttons10"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cbeServers.Properties.Buttons11"))), ((bool)(resources.GetObject("cbeServers.Properties.Buttons12")))),
                });
            this.cbeServers.Properties.ReadOnly = true;
            this.cbeServers.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbeServers.Properties.SelectedValueChanged += new System.EventHandler(this.cbeServers_Properties_SelectedValueChanged);
            this.cbeServers.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbeServers_Properties_ButtonClick);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Name = "label2";
            // 
            // teHost
            // 
            resources.ApplyResources(this.teHost, "teHost");
            this.helpTopicProvider.SetHelpFile(this.teHost, "");
            this.helpTopicProvider.SetHelpTopic(this.teHost, "");
            this.teHost.Name = "teHost";
            this.teHost.Properties.Mask.EditMask = resources.GetString("teHost.Properties.Mask.EditMask");
            this.teHost.ToolTipController = this.toolTip;
            this.teHost.EditValueChanged += new System.EventHandler(this.fireChangeEvent);
            // 
            // tePort
            // 
            resources.ApplyResources(this.tePort, "tePort");
            this.helpTopicProvider.SetHelpFile(this.tePort, "");
            this.helpTopicProvider.SetHelpTopic(this.tePort, "");
            this.tePort.Name = "tePort";
            this.tePort.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.tePort.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tePort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tePort.Properties.Mask.EditMask = resources.GetString("tePort.Properties.Mask.EditMask");
            this.tePort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("tePort.Properties.Mask.MaskType")));
            this.tePort.ToolTipController = this.toolTip;
            this.tePort.EditValueChanged += new System.EventHandler(this.fireChangeEvent);
            // 
            // lPort
            // 
            resources.ApplyResources(this.lPort, "lPort");
            this.helpTopicProvider.SetHelpFile(this.lPort, "");
            this.helpTopicProvider.SetHelpTopic(this.lPort, "");
            this.lPort.Name = "lPort";
            // 
            // cbxSchema
            // 
            resources.ApplyResources(this.cbxSchema, "cbxSchema");
            this.helpTopicProvider.SetHelpFile(this.cbxSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxSchema, "");
            this.cbxSchema.Name = "cbxSchema";
            this.cbxSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxSchema.Properties.Buttons")))),
                new EditorButton(),
                });
            this.cbxSchema.ToolTipController = this.toolTip;
            this.cbxSchema.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbxSchema_ButtonClick);
            // 
            // lblDatabase
            // 
            resources.ApplyResources(this.lblDatabase, "lblDatabase");
            this.helpTopicProvider.SetHelpFile(this.lblDatabase, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDatabase, "");
            this.lblDatabase.Name = "lblDatabase";
            // 
            // editCtrlUser
            // 
            resources.ApplyResources(this.editCtrlUser, "editCtrlUser");
            this.helpTopicProvider.SetHelpFile(this.editCtrlUser, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlUser, "");
            this.editCtrlUser.Name = "editCtrlUser";
            this.editCtrlUser.ToolTipController = this.toolTip;
            // 
            // editCtrlPassword
            // 
            resources.ApplyResources(this.editCtrlPassword, "editCtrlPassword");
            this.helpTopicProvider.SetHelpFile(this.editCtrlPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlPassword, "");
            this.editCtrlPassword.Name = "editCtrlPassword";
            this.editCtrlPassword.Properties.PasswordChar = '*';
            this.editCtrlPassword.ToolTipController = this.toolTip;
            this.editCtrlPassword.EditValueChanged += new System.EventHandler(this.fireChangeEvent);
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.helpTopicProvider.SetHelpFile(this.lblPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.lblPassword, "");
            this.lblPassword.Name = "lblPassword";
            // 
            // lblLogin
            // 
            resources.ApplyResources(this.lblLogin, "lblLogin");
            this.helpTopicProvider.SetHelpFile(this.lblLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLogin, "");
            this.lblLogin.Name = "lblLogin";
            // 
            // lblServer
            // 
            resources.ApplyResources(this.lblServer, "lblServer");
            this.helpTopicProvider.SetHelpFile(this.lblServer, "");
            this.helpTopicProvider.SetHelpTopic(this.lblServer, "");
            this.lblServer.Name = "lblServer";
            // 
            // teServerPrincipal
            // 
            resources.ApplyResources(this.teServerPrincipal, "teServerPrincipal");
            this.helpTopicProvider.SetHelpFile(this.teServerPrincipal, "");
            this.helpTopicProvider.SetHelpTopic(this.teServerPrincipal, "");
            this.teServerPrincipal.Name = "teServerPrincipal";
            this.teServerPrincipal.EditValueChanged += new System.EventHandler(this.fireChangeEvent);
            // 
            // xtraTabPageOptions
            // 
            this.xtraTabPageOptions.Controls.Add(this.txLanguage);
            this.xtraTabPageOptions.Controls.Add(this.label3);
            this.xtraTabPageOptions.Controls.Add(this.chkIgnoreErrors);
            this.xtraTabPageOptions.Controls.Add(this.seTextSize);
            this.xtraTabPageOptions.Controls.Add(this.labelControl1);
            this.xtraTabPageOptions.Controls.Add(this.beCertPath);
            this.xtraTabPageOptions.Controls.Add(this.certLabel);
            this.xtraTabPageOptions.Controls.Add(this.ceSSL);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPageOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPageOptions, "");
            this.xtraTabPageOptions.Name = "xtraTabPageOptions";
            resources.ApplyResources(this.xtraTabPageOptions, "xtraTabPageOptions");
            // 
            // chkIgnoreErrors
            // 
            this.helpTopicProvider.SetHelpFile(this.chkIgnoreErrors, "");
            this.helpTopicProvider.SetHelpTopic(this.chkIgnoreErrors, "");
            resources.ApplyResources(this.chkIgnoreErrors, "chkIgnoreErrors");
            this.chkIgnoreErrors.Name = "chkIgnoreErrors";
            this.chkIgnoreErrors.Properties.Caption = resources.GetString("chkIgnoreErrors.Properties.Caption");
            // 
            // seTextSize
            // 
            resources.ApplyResources(this.seTextSize, "seTextSize");
            this.helpTopicProvider.SetHelpFile(this.seTextSize, "");
            this.helpTopicProvider.SetHelpTopic(this.seTextSize, "");
            this.seTextSize.Name = "seTextSize";
            this.seTextSize.Properties.Appearance.Options.UseTextOptions = true;
            this.seTextSize.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.seTextSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("seTextSize.Properties.Buttons"))))
                });
            this.seTextSize.Properties.IsFloatValue = false;
            this.seTextSize.Properties.Mask.EditMask = resources.GetString("seTextSize.Properties.Mask.EditMask");
            this.seTextSize.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seTextSize.Properties.Mask.MaskType")));
            this.seTextSize.SelectAllOnFocus = true;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // beCertPath
            // 
            resources.ApplyResources(this.beCertPath, "beCertPath");
            this.helpTopicProvider.SetHelpFile(this.beCertPath, "");
            this.helpTopicProvider.SetHelpTopic(this.beCertPath, "");
            this.beCertPath.Name = "beCertPath";
            this.beCertPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()
            });
            this.beCertPath.Properties.Click += new System.EventHandler(this.buttonEdit1_Properties_Click);
            // 
            // certLabel
            // 
            resources.ApplyResources(this.certLabel, "certLabel");
            this.helpTopicProvider.SetHelpFile(this.certLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.certLabel, "");
            this.certLabel.Name = "certLabel";
            // 
            // ceSSL
            // 
            this.helpTopicProvider.SetHelpFile(this.ceSSL, "");
            this.helpTopicProvider.SetHelpTopic(this.ceSSL, "");
            resources.ApplyResources(this.ceSSL, "ceSSL");
            this.ceSSL.Name = "ceSSL";
            this.ceSSL.Properties.Caption = resources.GetString("ceSSL.Properties.Caption");
            this.ceSSL.CheckedChanged += new System.EventHandler(this.ceSSL_CheckedChanged);
            // 
            // xtraTabPageBulkLoad
            // 
            this.xtraTabPageBulkLoad.Controls.Add(this.cbMode);
            this.xtraTabPageBulkLoad.Controls.Add(this.labelMode);
            this.xtraTabPageBulkLoad.Controls.Add(this.ceEnable);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPageBulkLoad, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPageBulkLoad, "");
            this.xtraTabPageBulkLoad.Name = "xtraTabPageBulkLoad";
            resources.ApplyResources(this.xtraTabPageBulkLoad, "xtraTabPageBulkLoad");
            // 
            // cbMode
            // 
            resources.ApplyResources(this.cbMode, "cbMode");
            this.helpTopicProvider.SetHelpFile(this.cbMode, "");
            this.helpTopicProvider.SetHelpTopic(this.cbMode, "");
            this.cbMode.Name = "cbMode";
            this.cbMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbMode.Properties.Buttons"))))
                });
            this.cbMode.Properties.Items.AddRange(new object[] {
            resources.GetString("cbMode.Properties.Items"),
            resources.GetString("cbMode.Properties.Items1")});
            this.cbMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelMode
            // 
            resources.ApplyResources(this.labelMode, "labelMode");
            this.helpTopicProvider.SetHelpFile(this.labelMode, "");
            this.helpTopicProvider.SetHelpTopic(this.labelMode, "");
            this.labelMode.Name = "labelMode";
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
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("odbcDriversCombo1.Properties.Buttons")))),
                });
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.helpTopicProvider.SetHelpFile(this.label3, "");
            this.helpTopicProvider.SetHelpTopic(this.label3, "");
            this.label3.Name = "label3";
            // 
            // txLanguage
            // 
            resources.ApplyResources(this.txLanguage, "txLanguage");
            this.helpTopicProvider.SetHelpFile(this.txLanguage, "");
            this.helpTopicProvider.SetHelpTopic(this.txLanguage, "");
            this.txLanguage.Name = "txLanguage";
            this.txLanguage.Properties.Mask.EditMask = resources.GetString("textEdit1.Properties.Mask.EditMask");
            this.txLanguage.ToolTipController = this.toolTip;
            // 
            // SybaseConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.xtraTabControlAdvanced);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "Connection_Manager\\Create_Sybase_Connections.htm");
            this.Name = "SybaseConnectionControl";
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlAdvanced)).EndInit();
            this.xtraTabControlAdvanced.ResumeLayout(false);
            this.xtraTabPageLogin.ResumeLayout(false);
            this.xtraTabPageLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teUserPrincipal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxKerberosClient.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckKerberos.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEncryPwd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeServers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teServerPrincipal.Properties)).EndInit();
            this.xtraTabPageOptions.ResumeLayout(false);
            this.xtraTabPageOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreErrors.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTextSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beCertPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSSL.Properties)).EndInit();
            this.xtraTabPageBulkLoad.ResumeLayout(false);
            this.xtraTabPageBulkLoad.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnable.Properties)).EndInit();
            this.xtraTabPageOdbc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControlODBCDriver)).EndInit();
            this.groupControlODBCDriver.ResumeLayout(false);
            this.groupControlODBCDriver.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odbcDriversCombo1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeCharSet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txLanguage.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code        

    }
}
