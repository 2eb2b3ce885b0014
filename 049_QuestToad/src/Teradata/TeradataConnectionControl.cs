/*
 * Edits a Teradata connection's settings on two tab pages and keeps them in step with a
 * TeradataConnectMediator. RefreshUI copies mediator values into the editors while their change
 * handlers are detached. After that, any edit runs editValueChangedHandler, which writes every
 * field back through SaveChanges and raises OnChange. The mediator is held in the connectMediator
 * field, so InitUI or RefreshUI must run before the user edits anything or toggles single sign-on.
 */
using DevExpress.XtraEditors;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Controls;
using Quest.Toad.Map;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;


namespace Quest.Toad.Teradata
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public sealed class TeradataConnectionControl : BaseConnectionPropertiesPanel
	{
		private TextEdit editCtrlLogin;
		private TextEdit editCtrlPassword;
		private Label lblServername;
		private Label lblLogin;
		private Label lblPassword;
		private ComboBoxEdit comboBoxSessionMode;
		private Label lblSessionMode;
		private ComboBoxEdit cmbServers;
		private Label lblSchema;
		/// <summary>
		/// Shown in lblWarningMessage by showWarningMessage when the provider check reports false.
		/// </summary>
		private readonly string warningMessage = "Toad could not find .Net Provider for Teradata. To create a Teradata connection, please download and install the provider.";
		private string initialSchema = string.Empty;
		private DevExpress.XtraTab.XtraTabControl xtraTabControlAdvanced;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageLogin;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageAdvance;
		private System.ComponentModel.Container components = null;
		private LabelControl lblWarningMessage;
		private Label label1;
		private Label label2;
		private Label label3;
		private TextEdit teMechanismParameter;
		private Label label4;
		private ComboBoxEdit cbMechanism;
		private TextEdit tePortNumber;
		private Label label6;
		private Label label5;
		private ComboBoxEdit cbeCharacterSet;
		private CheckEdit ceDataEncryption;
		private CheckEdit checkEdit1;
		private Label label7;
		private Label label8;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
		private DevExpress.XtraEditors.TextEdit textEdit2;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
		private Label label9;
		private Label label10;
		private Label label11;
		private DevExpress.XtraEditors.TextEdit textEdit3;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit3;
		private DevExpress.XtraEditors.CheckEdit checkEdit2;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit4;
		private DevExpress.XtraEditors.TextEdit textEdit4;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit5;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private DevExpress.XtraEditors.TextEdit textEdit5;
		private System.Windows.Forms.Label label18;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit6;
		private DevExpress.XtraEditors.CheckEdit ceSingleSignOn;
		private System.Windows.Forms.Label label19;
		private DevExpress.XtraEditors.TextEdit teDatabase;
		private ConnectionFormStyle displayStyle;
		/// <summary>
		/// Set by RefreshUI and read by both event handlers; stays null until the first RefreshUI
		/// call.
		/// </summary>
		private TeradataConnectMediator connectMediator;
		private DevExpress.XtraEditors.TextEdit teAccountString;
		private TextEdit teConnectionTimeout;
		private Label lbConnectionTimeout;
		private SpinEdit seResponseBufferSize;
		private LabelControl lblResponseBufferSize;

		/// <summary>
		/// Session mode is fixed at index 2, which AssignSessionMode maps to SessionMode.Teradata,
		/// and the combo is disabled. Its handler is detached first because connectMediator is
		/// still null here, and SaveChanges would dereference it.
		/// </summary>
		public TeradataConnectionControl()
		{
			this.InitializeComponent();
			var isAnalystsApp = MapValidation.IsAnalystsApp();
			hideConnectionTimeout();
			comboBoxSessionMode.EditValueChanged -= editValueChangedHandler;
			comboBoxSessionMode.SelectedIndex = 2;
			comboBoxSessionMode.Enabled = false;
		}

		/// <summary>
		/// The timeout editor is hidden and seeded from the global setting with its handler
		/// detached. RefreshUI later overwrites this text with the mediator's timeout, or with
		/// empty when that is not positive.
		/// </summary>
		private void hideConnectionTimeout()
		{
			lbConnectionTimeout.Visible = false;
			teConnectionTimeout.Visible = false;
			teConnectionTimeout.EditValueChanged -= editValueChangedHandler;
			teConnectionTimeout.Text = Global.Settings.ConnectionTimeout.ToString();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Builds both tab pages from resources. Most editors are wired to editValueChangedHandler
		/// on EditValueChanged, and the server, login and session mode editors also on Leave, so
		/// leaving those fields saves again.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeradataConnectionControl));
			this.editCtrlLogin = new DevExpress.XtraEditors.TextEdit();
			this.editCtrlPassword = new DevExpress.XtraEditors.TextEdit();
			this.lblServername = new System.Windows.Forms.Label();
			this.lblLogin = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.comboBoxSessionMode = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblSessionMode = new System.Windows.Forms.Label();
			this.cmbServers = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblSchema = new System.Windows.Forms.Label();
			this.xtraTabControlAdvanced = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPageLogin = new DevExpress.XtraTab.XtraTabPage();
			this.teDatabase = new DevExpress.XtraEditors.TextEdit();
			this.ceSingleSignOn = new DevExpress.XtraEditors.CheckEdit();
			this.label19 = new System.Windows.Forms.Label();
			this.lblWarningMessage = new DevExpress.XtraEditors.LabelControl();
			this.xtraTabPageAdvance = new DevExpress.XtraTab.XtraTabPage();
			this.seResponseBufferSize = new DevExpress.XtraEditors.SpinEdit();
			this.lblResponseBufferSize = new DevExpress.XtraEditors.LabelControl();
			this.teConnectionTimeout = new DevExpress.XtraEditors.TextEdit();
			this.lbConnectionTimeout = new System.Windows.Forms.Label();
			this.teAccountString = new DevExpress.XtraEditors.TextEdit();
			this.ceDataEncryption = new DevExpress.XtraEditors.CheckEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.cbeCharacterSet = new DevExpress.XtraEditors.ComboBoxEdit();
			this.tePortNumber = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.teMechanismParameter = new DevExpress.XtraEditors.TextEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.cbMechanism = new DevExpress.XtraEditors.ComboBoxEdit();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
			this.label12 = new System.Windows.Forms.Label();
			this.comboBoxEdit3 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.comboBoxEdit4 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
			this.comboBoxEdit5 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
			this.label18 = new System.Windows.Forms.Label();
			this.comboBoxEdit6 = new DevExpress.XtraEditors.ComboBoxEdit();
			((System.ComponentModel.ISupportInitialize)(this.editCtrlLogin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxSessionMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbServers.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControlAdvanced)).BeginInit();
			this.xtraTabControlAdvanced.SuspendLayout();
			this.xtraTabPageLogin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teDatabase.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceSingleSignOn.Properties)).BeginInit();
			this.xtraTabPageAdvance.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.seResponseBufferSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.teConnectionTimeout.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.teAccountString.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceDataEncryption.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeCharacterSet.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tePortNumber.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.teMechanismParameter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbMechanism.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// editCtrlLogin
			// 
			resources.ApplyResources(this.editCtrlLogin, "editCtrlLogin");
			this.helpTopicProvider.SetHelpFile(this.editCtrlLogin, "");
			this.helpTopicProvider.SetHelpTopic(this.editCtrlLogin, "");
			this.editCtrlLogin.Name = "editCtrlLogin";
			this.editCtrlLogin.ToolTipController = this.toolTip;
			this.editCtrlLogin.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			this.editCtrlLogin.Leave += new System.EventHandler(this.editValueChangedHandler);
			// 
			// editCtrlPassword
			// 
			resources.ApplyResources(this.editCtrlPassword, "editCtrlPassword");
			this.helpTopicProvider.SetHelpFile(this.editCtrlPassword, "");
			this.helpTopicProvider.SetHelpTopic(this.editCtrlPassword, "");
			this.editCtrlPassword.Name = "editCtrlPassword";
			this.editCtrlPassword.ToolTipController = this.toolTip;
			this.editCtrlPassword.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			// 
			// lblServername
			// 
			resources.ApplyResources(this.lblServername, "lblServername");
			this.helpTopicProvider.SetHelpFile(this.lblServername, "");
			this.helpTopicProvider.SetHelpTopic(this.lblServername, "");
			this.lblServername.Name = "lblServername";
			// 
			// lblLogin
			// 
			resources.ApplyResources(this.lblLogin, "lblLogin");
			this.helpTopicProvider.SetHelpFile(this.lblLogin, "");
			this.helpTopicProvider.SetHelpTopic(this.lblLogin, "");
			this.lblLogin.Name = "lblLogin";
			// 
			// lblPassword
			// 
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.helpTopicProvider.SetHelpFile(this.lblPassword, "");
			this.helpTopicProvider.SetHelpTopic(this.lblPassword, "");
			this.lblPassword.Name = "lblPassword";
			// 
			// comboBoxSessionMode
			// 
			resources.ApplyResources(this.comboBoxSessionMode, "comboBoxSessionMode");
			this.helpTopicProvider.SetHelpFile(this.comboBoxSessionMode, "");
			this.helpTopicProvider.SetHelpTopic(this.comboBoxSessionMode, "");
			this.comboBoxSessionMode.Name = "comboBoxSessionMode";
			this.comboBoxSessionMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxSessionMode.Properties.Buttons"))))});
			this.comboBoxSessionMode.Properties.Items.AddRange(new object[] {
            resources.GetString("comboBoxSessionMode.Properties.Items"),
            resources.GetString("comboBoxSessionMode.Properties.Items1"),
            resources.GetString("comboBoxSessionMode.Properties.Items2")});
			this.comboBoxSessionMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxSessionMode.ToolTipController = this.toolTip;
			this.comboBoxSessionMode.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			this.comboBoxSessionMode.Leave += new System.EventHandler(this.editValueChangedHandler);
			// 
			// lblSessionMode
			// 
			resources.ApplyResources(this.lblSessionMode, "lblSessionMode");
			this.helpTopicProvider.SetHelpFile(this.lblSessionMode, "");
			this.helpTopicProvider.SetHelpTopic(this.lblSessionMode, "");
			this.lblSessionMode.Name = "lblSessionMode";
			// 
			// cmbServers
			// 
			resources.ApplyResources(this.cmbServers, "cmbServers");
			this.helpTopicProvider.SetHelpFile(this.cmbServers, "");
			this.helpTopicProvider.SetHelpTopic(this.cmbServers, "");
			this.cmbServers.Name = "cmbServers";
			this.cmbServers.Properties.Sorted = true;
			this.cmbServers.ToolTipController = this.toolTip;
			this.cmbServers.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			this.cmbServers.Leave += new System.EventHandler(this.editValueChangedHandler);
			// 
			// lblSchema
			// 
			resources.ApplyResources(this.lblSchema, "lblSchema");
			this.helpTopicProvider.SetHelpFile(this.lblSchema, "");
			this.helpTopicProvider.SetHelpTopic(this.lblSchema, "");
			this.lblSchema.Name = "lblSchema";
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
            this.xtraTabPageAdvance});
			// 
			// xtraTabPageLogin
			// 
			this.xtraTabPageLogin.Controls.Add(this.teDatabase);
			this.xtraTabPageLogin.Controls.Add(this.ceSingleSignOn);
			this.xtraTabPageLogin.Controls.Add(this.label19);
			this.xtraTabPageLogin.Controls.Add(this.lblWarningMessage);
			this.xtraTabPageLogin.Controls.Add(this.cmbServers);
			this.xtraTabPageLogin.Controls.Add(this.lblServername);
			this.xtraTabPageLogin.Controls.Add(this.lblLogin);
			this.xtraTabPageLogin.Controls.Add(this.lblSchema);
			this.xtraTabPageLogin.Controls.Add(this.lblPassword);
			this.xtraTabPageLogin.Controls.Add(this.editCtrlPassword);
			this.xtraTabPageLogin.Controls.Add(this.editCtrlLogin);
			this.xtraTabPageLogin.Controls.Add(this.lblSessionMode);
			this.xtraTabPageLogin.Controls.Add(this.comboBoxSessionMode);
			this.helpTopicProvider.SetHelpFile(this.xtraTabPageLogin, "");
			this.helpTopicProvider.SetHelpTopic(this.xtraTabPageLogin, "");
			this.xtraTabPageLogin.Name = "xtraTabPageLogin";
			resources.ApplyResources(this.xtraTabPageLogin, "xtraTabPageLogin");
			// 
			// teDatabase
			// 
			resources.ApplyResources(this.teDatabase, "teDatabase");
			this.helpTopicProvider.SetHelpFile(this.teDatabase, "");
			this.helpTopicProvider.SetHelpTopic(this.teDatabase, "");
			this.teDatabase.Name = "teDatabase";
			this.teDatabase.ToolTipController = this.toolTip;
			this.teDatabase.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			// 
			// ceSingleSignOn
			// 
			this.helpTopicProvider.SetHelpFile(this.ceSingleSignOn, "");
			this.helpTopicProvider.SetHelpTopic(this.ceSingleSignOn, "");
			resources.ApplyResources(this.ceSingleSignOn, "ceSingleSignOn");
			this.ceSingleSignOn.Name = "ceSingleSignOn";
			this.ceSingleSignOn.Properties.Caption = resources.GetString("ceSingleSignOn.Properties.Caption");
			this.ceSingleSignOn.CheckedChanged += new System.EventHandler(this.ceSingleSignOn_CheckedChanged);
			// 
			// label19
			// 
			resources.ApplyResources(this.label19, "label19");
			this.helpTopicProvider.SetHelpFile(this.label19, "");
			this.helpTopicProvider.SetHelpTopic(this.label19, "");
			this.label19.Name = "label19";
			// 
			// lblWarningMessage
			// 
			resources.ApplyResources(this.lblWarningMessage, "lblWarningMessage");
			this.lblWarningMessage.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblWarningMessage.Appearance.Font")));
			this.lblWarningMessage.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblWarningMessage.Appearance.ForeColor")));
			this.lblWarningMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.helpTopicProvider.SetHelpFile(this.lblWarningMessage, "");
			this.helpTopicProvider.SetHelpTopic(this.lblWarningMessage, "");
			this.lblWarningMessage.Name = "lblWarningMessage";
			// 
			// xtraTabPageAdvance
			// 
			
			this.xtraTabPageAdvance.Controls.Add(this.seResponseBufferSize);
			this.xtraTabPageAdvance.Controls.Add(this.lblResponseBufferSize);
			this.xtraTabPageAdvance.Controls.Add(this.teConnectionTimeout);
			this.xtraTabPageAdvance.Controls.Add(this.lbConnectionTimeout);
			this.xtraTabPageAdvance.Controls.Add(this.teAccountString);
			this.xtraTabPageAdvance.Controls.Add(this.ceDataEncryption);
			this.xtraTabPageAdvance.Controls.Add(this.label6);
			this.xtraTabPageAdvance.Controls.Add(this.label5);
			this.xtraTabPageAdvance.Controls.Add(this.cbeCharacterSet);
			this.xtraTabPageAdvance.Controls.Add(this.tePortNumber);
			this.xtraTabPageAdvance.Controls.Add(this.label1);
			this.xtraTabPageAdvance.Controls.Add(this.label2);
			this.xtraTabPageAdvance.Controls.Add(this.label3);
			this.xtraTabPageAdvance.Controls.Add(this.teMechanismParameter);
			this.xtraTabPageAdvance.Controls.Add(this.label4);
			this.xtraTabPageAdvance.Controls.Add(this.cbMechanism);
			this.helpTopicProvider.SetHelpFile(this.xtraTabPageAdvance, "");
			this.helpTopicProvider.SetHelpTopic(this.xtraTabPageAdvance, "");
			this.xtraTabPageAdvance.Name = "xtraTabPageAdvance";
			resources.ApplyResources(this.xtraTabPageAdvance, "xtraTabPageAdvance");
			// 
			// seResponseBufferSize
			// 
			resources.ApplyResources(this.seResponseBufferSize, "seResponseBufferSize");
			this.helpTopicProvider.SetHelpFile(this.seResponseBufferSize, "");
			this.helpTopicProvider.SetHelpTopic(this.seResponseBufferSize, "");
			this.seResponseBufferSize.Name = "seResponseBufferSize";
			this.seResponseBufferSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("seResponseBufferSize.Properties.Buttons"))))});
			this.seResponseBufferSize.Properties.Mask.EditMask = resources.GetString("seResponseBufferSize.Properties.Mask.EditMask");
			this.seResponseBufferSize.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seResponseBufferSize.Properties.Mask.MaskType")));
			this.seResponseBufferSize.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			// 
			// lblResponseBufferSize
			// 
			this.helpTopicProvider.SetHelpFile(this.lblResponseBufferSize, "");
			this.helpTopicProvider.SetHelpTopic(this.lblResponseBufferSize, "");
			resources.ApplyResources(this.lblResponseBufferSize, "lblResponseBufferSize");
			this.lblResponseBufferSize.Name = "lblResponseBufferSize";
			// 
			// teConnectionTimeout
			// 
			resources.ApplyResources(this.teConnectionTimeout, "teConnectionTimeout");
			this.helpTopicProvider.SetHelpFile(this.teConnectionTimeout, "");
			this.helpTopicProvider.SetHelpTopic(this.teConnectionTimeout, "");
			this.teConnectionTimeout.Name = "teConnectionTimeout";
			this.teConnectionTimeout.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("teConnectionTimeout.Properties.Mask.BeepOnError")));
			this.teConnectionTimeout.Properties.Mask.EditMask = resources.GetString("teConnectionTimeout.Properties.Mask.EditMask");
			this.teConnectionTimeout.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("teConnectionTimeout.Properties.Mask.MaskType")));
			this.teConnectionTimeout.ToolTipController = this.toolTip;
			this.teConnectionTimeout.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			// 
			// lbConnectionTimeout
			// 
			resources.ApplyResources(this.lbConnectionTimeout, "lbConnectionTimeout");
			this.helpTopicProvider.SetHelpFile(this.lbConnectionTimeout, "");
			this.helpTopicProvider.SetHelpTopic(this.lbConnectionTimeout, "");
			this.lbConnectionTimeout.Name = "lbConnectionTimeout";
			// 
			// teAccountString
			// 
			resources.ApplyResources(this.teAccountString, "teAccountString");
			this.helpTopicProvider.SetHelpFile(this.teAccountString, "");
			this.helpTopicProvider.SetHelpTopic(this.teAccountString, "");
			this.teAccountString.Name = "teAccountString";
			this.teAccountString.ToolTipController = this.toolTip;
			this.teAccountString.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			// 
			// ceDataEncryption
			// 
			this.helpTopicProvider.SetHelpFile(this.ceDataEncryption, "");
			this.helpTopicProvider.SetHelpTopic(this.ceDataEncryption, "");
			resources.ApplyResources(this.ceDataEncryption, "ceDataEncryption");
			this.ceDataEncryption.Name = "ceDataEncryption";
			this.ceDataEncryption.Properties.Caption = resources.GetString("ceDataEncryption.Properties.Caption");
			this.ceDataEncryption.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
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
			// cbeCharacterSet
			// 
			resources.ApplyResources(this.cbeCharacterSet, "cbeCharacterSet");
			this.helpTopicProvider.SetHelpFile(this.cbeCharacterSet, "");
			this.helpTopicProvider.SetHelpTopic(this.cbeCharacterSet, "");
			this.cbeCharacterSet.Name = "cbeCharacterSet";
			this.cbeCharacterSet.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeCharacterSet.Properties.Buttons"))))});
			this.cbeCharacterSet.Properties.Items.AddRange(new object[] {
            resources.GetString("cbeCharacterSet.Properties.Items"),
            resources.GetString("cbeCharacterSet.Properties.Items1"),
            resources.GetString("cbeCharacterSet.Properties.Items2"),
            resources.GetString("cbeCharacterSet.Properties.Items3"),
            resources.GetString("cbeCharacterSet.Properties.Items4")});
			this.cbeCharacterSet.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbeCharacterSet.ToolTipController = this.toolTip;
			this.cbeCharacterSet.SelectedIndexChanged += new System.EventHandler(this.editValueChangedHandler);
			this.cbeCharacterSet.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			// 
			// tePortNumber
			// 
			resources.ApplyResources(this.tePortNumber, "tePortNumber");
			this.helpTopicProvider.SetHelpFile(this.tePortNumber, "");
			this.helpTopicProvider.SetHelpTopic(this.tePortNumber, "");
			this.tePortNumber.Name = "tePortNumber";
			this.tePortNumber.Properties.Mask.EditMask = resources.GetString("tePortNumber.Properties.Mask.EditMask");
			this.tePortNumber.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("tePortNumber.Properties.Mask.MaskType")));
			this.tePortNumber.ToolTipController = this.toolTip;
			this.tePortNumber.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.helpTopicProvider.SetHelpFile(this.label1, "");
			this.helpTopicProvider.SetHelpTopic(this.label1, "");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.helpTopicProvider.SetHelpFile(this.label2, "");
			this.helpTopicProvider.SetHelpTopic(this.label2, "");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.helpTopicProvider.SetHelpFile(this.label3, "");
			this.helpTopicProvider.SetHelpTopic(this.label3, "");
			this.label3.Name = "label3";
			// 
			// teMechanismParameter
			// 
			resources.ApplyResources(this.teMechanismParameter, "teMechanismParameter");
			this.helpTopicProvider.SetHelpFile(this.teMechanismParameter, "");
			this.helpTopicProvider.SetHelpTopic(this.teMechanismParameter, "");
			this.teMechanismParameter.Name = "teMechanismParameter";
			this.teMechanismParameter.ToolTipController = this.toolTip;
			this.teMechanismParameter.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.helpTopicProvider.SetHelpFile(this.label4, "");
			this.helpTopicProvider.SetHelpTopic(this.label4, "");
			this.label4.Name = "label4";
			// 
			// cbMechanism
			// 
			resources.ApplyResources(this.cbMechanism, "cbMechanism");
			this.helpTopicProvider.SetHelpFile(this.cbMechanism, "");
			this.helpTopicProvider.SetHelpTopic(this.cbMechanism, "");
			this.cbMechanism.Name = "cbMechanism";
			this.cbMechanism.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbMechanism.Properties.Buttons"))))});
			this.cbMechanism.Properties.Items.AddRange(new object[] {
            resources.GetString("cbMechanism.Properties.Items"),
            resources.GetString("cbMechanism.Properties.Items1"),
            resources.GetString("cbMechanism.Properties.Items2"),
            resources.GetString("cbMechanism.Properties.Items3")});
			this.cbMechanism.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbMechanism.ToolTipController = this.toolTip;
			this.cbMechanism.EditValueChanged += new System.EventHandler(this.editValueChangedHandler);
			// 
			// checkEdit1
			// 
			this.helpTopicProvider.SetHelpFile(this.checkEdit1, "");
			this.helpTopicProvider.SetHelpTopic(this.checkEdit1, "");
			resources.ApplyResources(this.checkEdit1, "checkEdit1");
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.helpTopicProvider.SetHelpFile(this.label7, "");
			this.helpTopicProvider.SetHelpTopic(this.label7, "");
			this.label7.Name = "label7";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.helpTopicProvider.SetHelpFile(this.label8, "");
			this.helpTopicProvider.SetHelpTopic(this.label8, "");
			this.label8.Name = "label8";
			// 
			// comboBoxEdit1
			// 
			resources.ApplyResources(this.comboBoxEdit1, "comboBoxEdit1");
			this.helpTopicProvider.SetHelpFile(this.comboBoxEdit1, "");
			this.helpTopicProvider.SetHelpTopic(this.comboBoxEdit1, "");
			this.comboBoxEdit1.Name = "comboBoxEdit1";
			this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            resources.GetString("comboBoxEdit1.Properties.Items"),
            resources.GetString("comboBoxEdit1.Properties.Items1"),
            resources.GetString("comboBoxEdit1.Properties.Items2")});
			this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit1.ToolTipController = this.toolTip;
			// 
			// textEdit2
			// 
			this.helpTopicProvider.SetHelpFile(this.textEdit2, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit2, "");
			resources.ApplyResources(this.textEdit2, "textEdit2");
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.ToolTipController = this.toolTip;
			// 
			// comboBoxEdit2
			// 
			this.helpTopicProvider.SetHelpFile(this.comboBoxEdit2, "");
			this.helpTopicProvider.SetHelpTopic(this.comboBoxEdit2, "");
			resources.ApplyResources(this.comboBoxEdit2, "comboBoxEdit2");
			this.comboBoxEdit2.Name = "comboBoxEdit2";
			this.comboBoxEdit2.Properties.Sorted = true;
			this.comboBoxEdit2.ToolTipController = this.toolTip;
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.helpTopicProvider.SetHelpFile(this.label9, "");
			this.helpTopicProvider.SetHelpTopic(this.label9, "");
			this.label9.Name = "label9";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.helpTopicProvider.SetHelpFile(this.label10, "");
			this.helpTopicProvider.SetHelpTopic(this.label10, "");
			this.label10.Name = "label10";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.helpTopicProvider.SetHelpFile(this.label11, "");
			this.helpTopicProvider.SetHelpTopic(this.label11, "");
			this.label11.Name = "label11";
			// 
			// textEdit3
			// 
			this.helpTopicProvider.SetHelpFile(this.textEdit3, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit3, "");
			resources.ApplyResources(this.textEdit3, "textEdit3");
			this.textEdit3.Name = "textEdit3";
			this.textEdit3.ToolTipController = this.toolTip;
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.helpTopicProvider.SetHelpFile(this.label12, "");
			this.helpTopicProvider.SetHelpTopic(this.label12, "");
			this.label12.Name = "label12";
			// 
			// comboBoxEdit3
			// 
			this.helpTopicProvider.SetHelpFile(this.comboBoxEdit3, "");
			this.helpTopicProvider.SetHelpTopic(this.comboBoxEdit3, "");
			resources.ApplyResources(this.comboBoxEdit3, "comboBoxEdit3");
			this.comboBoxEdit3.Name = "comboBoxEdit3";
			this.comboBoxEdit3.Properties.Items.AddRange(new object[] {
            resources.GetString("comboBoxEdit3.Properties.Items"),
            resources.GetString("comboBoxEdit3.Properties.Items1"),
            resources.GetString("comboBoxEdit3.Properties.Items2")});
			this.comboBoxEdit3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit3.ToolTipController = this.toolTip;
			// 
			// checkEdit2
			// 
			this.helpTopicProvider.SetHelpFile(this.checkEdit2, "");
			this.helpTopicProvider.SetHelpTopic(this.checkEdit2, "");
			resources.ApplyResources(this.checkEdit2, "checkEdit2");
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.Caption = resources.GetString("checkEdit2.Properties.Caption");
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.helpTopicProvider.SetHelpFile(this.label13, "");
			this.helpTopicProvider.SetHelpTopic(this.label13, "");
			this.label13.Name = "label13";
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.helpTopicProvider.SetHelpFile(this.label14, "");
			this.helpTopicProvider.SetHelpTopic(this.label14, "");
			this.label14.Name = "label14";
			// 
			// comboBoxEdit4
			// 
			this.helpTopicProvider.SetHelpFile(this.comboBoxEdit4, "");
			this.helpTopicProvider.SetHelpTopic(this.comboBoxEdit4, "");
			resources.ApplyResources(this.comboBoxEdit4, "comboBoxEdit4");
			this.comboBoxEdit4.Name = "comboBoxEdit4";
			this.comboBoxEdit4.Properties.Items.AddRange(new object[] {
            resources.GetString("comboBoxEdit4.Properties.Items"),
            resources.GetString("comboBoxEdit4.Properties.Items1"),
            resources.GetString("comboBoxEdit4.Properties.Items2")});
			this.comboBoxEdit4.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit4.ToolTipController = this.toolTip;
			// 
			// textEdit4
			// 
			this.helpTopicProvider.SetHelpFile(this.textEdit4, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit4, "");
			resources.ApplyResources(this.textEdit4, "textEdit4");
			this.textEdit4.Name = "textEdit4";
			this.textEdit4.ToolTipController = this.toolTip;
			// 
			// comboBoxEdit5
			// 
			this.helpTopicProvider.SetHelpFile(this.comboBoxEdit5, "");
			this.helpTopicProvider.SetHelpTopic(this.comboBoxEdit5, "");
			resources.ApplyResources(this.comboBoxEdit5, "comboBoxEdit5");
			this.comboBoxEdit5.Name = "comboBoxEdit5";
			this.comboBoxEdit5.Properties.Sorted = true;
			this.comboBoxEdit5.ToolTipController = this.toolTip;
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.helpTopicProvider.SetHelpFile(this.label15, "");
			this.helpTopicProvider.SetHelpTopic(this.label15, "");
			this.label15.Name = "label15";
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.helpTopicProvider.SetHelpFile(this.label16, "");
			this.helpTopicProvider.SetHelpTopic(this.label16, "");
			this.label16.Name = "label16";
			// 
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.helpTopicProvider.SetHelpFile(this.label17, "");
			this.helpTopicProvider.SetHelpTopic(this.label17, "");
			this.label17.Name = "label17";
			// 
			// textEdit5
			// 
			this.helpTopicProvider.SetHelpFile(this.textEdit5, "");
			this.helpTopicProvider.SetHelpTopic(this.textEdit5, "");
			resources.ApplyResources(this.textEdit5, "textEdit5");
			this.textEdit5.Name = "textEdit5";
			this.textEdit5.ToolTipController = this.toolTip;
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.helpTopicProvider.SetHelpFile(this.label18, "");
			this.helpTopicProvider.SetHelpTopic(this.label18, "");
			this.label18.Name = "label18";
			// 
			// comboBoxEdit6
			// 
			this.helpTopicProvider.SetHelpFile(this.comboBoxEdit6, "");
			this.helpTopicProvider.SetHelpTopic(this.comboBoxEdit6, "");
			resources.ApplyResources(this.comboBoxEdit6, "comboBoxEdit6");
			this.comboBoxEdit6.Name = "comboBoxEdit6";
			this.comboBoxEdit6.Properties.Items.AddRange(new object[] {
            resources.GetString("comboBoxEdit6.Properties.Items"),
            resources.GetString("comboBoxEdit6.Properties.Items1"),
            resources.GetString("comboBoxEdit6.Properties.Items2")});
			this.comboBoxEdit6.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit6.ToolTipController = this.toolTip;
			// 
			// $this
			// 
			
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.xtraTabControlAdvanced);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "TeradataConnectionControl";
			((System.ComponentModel.ISupportInitialize)(this.editCtrlLogin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxSessionMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbServers.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControlAdvanced)).EndInit();
			this.xtraTabControlAdvanced.ResumeLayout(false);
			this.xtraTabPageLogin.ResumeLayout(false);
			this.xtraTabPageLogin.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.teDatabase.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceSingleSignOn.Properties)).EndInit();
			this.xtraTabPageAdvance.ResumeLayout(false);
			this.xtraTabPageAdvance.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.seResponseBufferSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.teConnectionTimeout.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.teAccountString.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceDataEncryption.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeCharacterSet.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tePortNumber.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.teMechanismParameter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbMechanism.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Password masking and free typing in the server combo are applied only at runtime, not in
		/// the designer.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (!DesignMode)
			{
				editCtrlPassword.Properties.PasswordChar = '●';
				SuspendLayout();
				cmbServers.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
				ResumeLayout();
			}

			base.OnLoad(e);
		}

		/// <summary>
		/// Stores the display style and then fills the editors from the given mediator.
		/// </summary>
		public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
		{
			this.displayStyle = displayStyle;
			this.RefreshUI(connectOptions);
		}

		/// <summary>
		/// Every handler that RefreshUI sets up is removed before the editors are filled, so
		/// loading values does not write them straight back into the mediator. The inner finally
		/// re-attaches the handlers even if reading the mediator throws. For example, a mediator
		/// that is not a TeradataConnectMediator becomes null through the as cast, and the
		/// IsTDProviderInstalled call then fails.
		/// </summary>
		public override void RefreshUI(ConnectMediator connectOptions)
		{
			SuspendLayout();
			try
			{
				this.connectMediator = connectOptions as TeradataConnectMediator;
#pragma warning disable
				this.cmbServers.EditValueChanged -= editValueChangedHandler;
				this.cmbServers.Leave -= editValueChangedHandler;
				editCtrlLogin.EditValueChanged -= editValueChangedHandler;
				editCtrlLogin.Leave -= editValueChangedHandler;
				editCtrlPassword.EditValueChanged -= editValueChangedHandler;
				comboBoxSessionMode.EditValueChanged -= editValueChangedHandler;
				comboBoxSessionMode.Leave -= editValueChangedHandler;
				cbeCharacterSet.EditValueChanged -= editValueChangedHandler;
				cbeCharacterSet.SelectedIndexChanged -= editValueChangedHandler;
				teAccountString.EditValueChanged -= editValueChangedHandler;
				cbeCharacterSet.SelectedIndexChanged -= editValueChangedHandler;
				cbMechanism.EditValueChanged -= editValueChangedHandler;
				teMechanismParameter.EditValueChanged -= editValueChangedHandler;
				tePortNumber.EditValueChanged -= editValueChangedHandler;
				teDatabase.EditValueChanged -= editValueChangedHandler;
				ceDataEncryption.EditValueChanged -= editValueChangedHandler;
				seResponseBufferSize.EditValueChanged -= editValueChangedHandler;
#pragma warning restore
				try
				{
					this.showWarningMessage(this.connectMediator.IsTDProviderInstalled(true));
					this.editCtrlLogin.Text = connectMediator.UserName;
					this.cmbServers.Text = connectMediator.HostName;
					editCtrlPassword.Text = Encryption.Decrypt(connectMediator.Password);
					// The enum's numeric value is used as the combo index, so the enum order must
					// match the three resource items.
					this.comboBoxSessionMode.SelectedIndex = (int)connectMediator.SessionMode;
					cbeCharacterSet.Text = connectMediator.SessionCharacterSet;
					teAccountString.Text = connectMediator.AccountString;
					cbeCharacterSet.SelectedItem = connectMediator.SessionCharacterSet;
					cbMechanism.Text = connectMediator.AuthenticationMechanism;
					teMechanismParameter.Text = connectMediator.AuthenticationString;
					// A port of zero or less is shown as an empty box rather than "0".
					if (connectMediator.PortNumber > 0)
						tePortNumber.Text = connectMediator.PortNumber.ToString();
					else
						this.tePortNumber.Text = string.Empty;
					// ceSingleSignOn is not detached above, so a change here runs
					// ceSingleSignOn_CheckedChanged, which updates the mediator and raises
					// OnChange during the refresh.
					ceSingleSignOn.Checked = connectMediator.IntegratedSecurity;
					ceDataEncryption.Checked = connectMediator.DataEncryption;
					teDatabase.Text = connectMediator.Database;
					if (connectMediator.ConnectionTimeout > 0)
						teConnectionTimeout.Text = connectMediator.ConnectionTimeout.ToString();
					else
						this.teConnectionTimeout.Text = string.Empty;

					// The limits allow 16 * 1024 = 16384 up to 1040000. A stored size of zero or
					// less leaves the spinner's current text as it is.
					seResponseBufferSize.Properties.MinValue = 16 * 1024;
					seResponseBufferSize.Properties.MaxValue = 1040000;
					if (connectMediator.ResponseBufferSize > 0)
						seResponseBufferSize.Text = connectMediator.ResponseBufferSize.ToString();
				}
				finally
				{
#pragma warning disable
					this.cmbServers.EditValueChanged += editValueChangedHandler;
					this.cmbServers.Leave += editValueChangedHandler;
					editCtrlLogin.EditValueChanged += editValueChangedHandler;
					editCtrlLogin.Leave += editValueChangedHandler;
					editCtrlPassword.EditValueChanged += editValueChangedHandler;
					cbeCharacterSet.SelectedIndexChanged += editValueChangedHandler;
					comboBoxSessionMode.EditValueChanged += editValueChangedHandler;
					comboBoxSessionMode.Leave += editValueChangedHandler;
					cbeCharacterSet.SelectedIndexChanged += editValueChangedHandler;
					teAccountString.EditValueChanged += editValueChangedHandler;
					cbMechanism.EditValueChanged += editValueChangedHandler;
					teMechanismParameter.EditValueChanged += editValueChangedHandler;
					tePortNumber.EditValueChanged += editValueChangedHandler;
					teDatabase.EditValueChanged += editValueChangedHandler;
					ceDataEncryption.EditValueChanged += editValueChangedHandler;
					seResponseBufferSize.EditValueChanged += editValueChangedHandler;
#pragma warning restore
				}
			}
			finally
			{
				ResumeLayout();
			}
		}

		/// <summary>
		/// Every call copies all fields from the editors to the mediator, not only the one that
		/// changed.
		/// </summary>
		public override void SaveChanges(ConnectMediator connectOptions)
		{
			var connectMediator = connectOptions as TeradataConnectMediator;

			// Null or empty server text is set to empty so that Trim below runs on a non-null
			// string.
			if (string.IsNullOrEmpty(cmbServers.Text))
				cmbServers.Text = string.Empty;
			connectMediator.HostName = this.cmbServers.Text.Trim();
			connectMediator.UserName = this.editCtrlLogin.Text.Trim();
			this.AssignSessionMode(connectMediator);
			connectMediator.AccountString = teAccountString.Text;

			// With no selection, the mediator keeps its previous character set.
			if (cbeCharacterSet.SelectedItem != null)
				connectMediator.SessionCharacterSet = cbeCharacterSet.SelectedItem.ToString();

			// The box holds decrypted text, so the password is assigned only when no password is
			// stored or the decrypted stored value differs. An unchanged box leaves the stored
			// value untouched.
			if ((connectMediator.Password == null && this.editCtrlPassword.Text != null)
				|| !Encryption.Decrypt(connectMediator.Password).Equals(this.editCtrlPassword.Text))
			{
				connectMediator.Password = this.editCtrlPassword.Text;
			}
			connectMediator.AuthenticationMechanism = cbMechanism.Text;
			connectMediator.AuthenticationString = teMechanismParameter.Text;
			int portNumber;
			// An empty or non-numeric port, for example "" or "abc", fails TryParse and leaves the
			// mediator's previous port in place.
			if (int.TryParse(tePortNumber.Text, out portNumber))
				connectMediator.PortNumber = portNumber;
			connectMediator.IntegratedSecurity = ceSingleSignOn.Checked;
			connectMediator.DataEncryption = ceDataEncryption.Checked;
			connectMediator.Database = teDatabase.Text;
			// portNumber is reused as the parse target for the timeout and the buffer size. Each
			// value is written only when its text parses.
			if (!String.IsNullOrEmpty(teConnectionTimeout.Text) && int.TryParse(teConnectionTimeout.Text, out portNumber))
			{
				connectMediator.ConnectionTimeout = portNumber;
			}
			if (!String.IsNullOrEmpty(seResponseBufferSize.Text) && int.TryParse(seResponseBufferSize.Text, out portNumber))
			{
				connectMediator.ResponseBufferSize = portNumber;
			}
		}

		/// <summary>
		/// Hides the warning when the provider is present; otherwise shows it with the fixed
		/// message text.
		/// </summary>
		private void showWarningMessage(bool isTdProviderInstalled)
		{
			if (isTdProviderInstalled)
				this.lblWarningMessage.Visible = false;
			else
			{
				this.lblWarningMessage.Visible = true;
				this.lblWarningMessage.Text = warningMessage;
			}
		}

		private void AssignHostName(TeradataConnectMediator connectMediator)
		{
			connectMediator.HostName = this.cmbServers.Text.Trim();
		}

		/// <summary>
		/// Indexes 0, 1 and 2 map to Default, ANSI and Teradata. Any other index, such as -1 when
		/// nothing is selected, keeps the mediator's current mode.
		/// </summary>
		private void AssignSessionMode(TeradataConnectMediator connectMediator)
		{
			switch (this.comboBoxSessionMode.SelectedIndex)
			{
				case 0:
					connectMediator.SessionMode = SessionMode.Default;
					break;
				case 1:
					connectMediator.SessionMode = SessionMode.ANSI;
					break;
				case 2:
					connectMediator.SessionMode = SessionMode.Teradata;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// When checked, the login, password and mechanism parameter editors are disabled.
		/// IntegratedSecurity is written directly rather than through SaveChanges before listeners
		/// are notified.
		/// </summary>
		private void ceSingleSignOn_CheckedChanged(object sender, EventArgs e)
		{
			DevExpress.XtraEditors.CheckEdit ceSingleSignOn = sender as DevExpress.XtraEditors.CheckEdit;
			if (ceSingleSignOn == null)
				return;
			editCtrlLogin.Enabled = !ceSingleSignOn.Checked;
			editCtrlPassword.Enabled = !ceSingleSignOn.Checked;
			teMechanismParameter.Enabled = !ceSingleSignOn.Checked;
			connectMediator.IntegratedSecurity = ceSingleSignOn.Checked;
			OnChange(new ConnectionPanelEventArgs(connectMediator));
		}

		/// <summary>
		/// Reloads all editors from the current mediator.
		/// </summary>
		private void xtraTabControlConnectionType_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
		{
			RefreshUI(connectMediator);
		}

		/// <summary>
		/// The shared handler for every editor: it saves the whole panel into connectMediator and
		/// then notifies listeners with that mediator.
		/// </summary>
		private void editValueChangedHandler(object sender, EventArgs e)
		{
			this.SaveChanges(this.connectMediator);
			this.OnChange(new ConnectionPanelEventArgs(this.connectMediator));
		}
	}
}
