namespace Quest.Toad.Access
{
	partial class AccessConnectionControl {

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccessConnectionControl));
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			this.xtcLogin = new DevExpress.XtraTab.XtraTabControl();
			this.xtpBase = new DevExpress.XtraTab.XtraTabPage();
			this.tlblDatabaseFile = new Quest.Toad.Controls.ToadLabel();
			this.ceSystemTables = new DevExpress.XtraEditors.CheckEdit();
			this.cmbeDatabaseFile = new DevExpress.XtraEditors.ComboBoxEdit();
			this.xtpAdvanced = new DevExpress.XtraTab.XtraTabPage();
			this.tlblMDWFile = new Quest.Toad.Controls.ToadLabel();
			this.cmbeMDWFile = new DevExpress.XtraEditors.ComboBoxEdit();
			this.tlblPassword = new Quest.Toad.Controls.ToadLabel();
			this.tlblUser = new Quest.Toad.Controls.ToadLabel();
			this.teUser = new DevExpress.XtraEditors.TextEdit();
			this.tePassword = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.xtcLogin)).BeginInit();
			this.xtcLogin.SuspendLayout();
			this.xtpBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ceSystemTables.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbeDatabaseFile.Properties)).BeginInit();
			this.xtpAdvanced.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbeMDWFile.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.teUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// xtcLogin
			// 
			resources.ApplyResources(this.xtcLogin, "xtcLogin");
			this.globalImageListManager.SetGlobalImages(this.xtcLogin, null);
			this.helpTopicProvider.SetHelpFile(this.xtcLogin, "");
			this.helpTopicProvider.SetHelpTopic(this.xtcLogin, "");
			this.xtcLogin.Name = "xtcLogin";
			this.xtcLogin.SelectedTabPage = this.xtpBase;
			this.xtcLogin.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpBase,
            this.xtpAdvanced});
			// 
			// xtpBase
			// 
			this.xtpBase.Controls.Add(this.tlblDatabaseFile);
			this.xtpBase.Controls.Add(this.ceSystemTables);
			this.xtpBase.Controls.Add(this.cmbeDatabaseFile);
			this.helpTopicProvider.SetHelpFile(this.xtpBase, "");
			this.helpTopicProvider.SetHelpTopic(this.xtpBase, "");
			this.xtpBase.Name = "xtpBase";
			resources.ApplyResources(this.xtpBase, "xtpBase");
			// 
			// tlblDatabaseFile
			// 
			resources.ApplyResources(this.tlblDatabaseFile, "tlblDatabaseFile");
			this.helpTopicProvider.SetHelpFile(this.tlblDatabaseFile, "");
			this.helpTopicProvider.SetHelpTopic(this.tlblDatabaseFile, "");
			this.tlblDatabaseFile.Name = "tlblDatabaseFile";
			// 
			// ceSystemTables
			// 
			this.helpTopicProvider.SetHelpFile(this.ceSystemTables, "");
			this.helpTopicProvider.SetHelpTopic(this.ceSystemTables, "");
			resources.ApplyResources(this.ceSystemTables, "ceSystemTables");
			this.ceSystemTables.Name = "ceSystemTables";
			this.ceSystemTables.Properties.Caption = resources.GetString("ceSystemTables.Properties.Caption");
			this.ceSystemTables.CheckedChanged += new System.EventHandler(this.ceSystemTables_CheckedChanged);
			// 
			// cmbeDatabaseFile
			// 
			resources.ApplyResources(this.cmbeDatabaseFile, "cmbeDatabaseFile");
			this.helpTopicProvider.SetHelpFile(this.cmbeDatabaseFile, "");
			this.helpTopicProvider.SetHelpTopic(this.cmbeDatabaseFile, "");
			this.cmbeDatabaseFile.Name = "cmbeDatabaseFile";
			this.cmbeDatabaseFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbeDatabaseFile.Properties.Buttons"))), resources.GetString("cmbeDatabaseFile.Properties.Buttons1"), ((int)(resources.GetObject("cmbeDatabaseFile.Properties.Buttons2"))), ((bool)(resources.GetObject("cmbeDatabaseFile.Properties.Buttons3"))), ((bool)(resources.GetObject("cmbeDatabaseFile.Properties.Buttons4"))), ((bool)(resources.GetObject("cmbeDatabaseFile.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbeDatabaseFile.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("cmbeDatabaseFile.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("cmbeDatabaseFile.Properties.Buttons8"), resources.GetObject("cmbeDatabaseFile.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbeDatabaseFile.Properties.Buttons10"))), ((bool)(resources.GetObject("cmbeDatabaseFile.Properties.Buttons11"))))});
			this.cmbeDatabaseFile.Properties.Sorted = true;
			this.cmbeDatabaseFile.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.cmbeDatabaseFile.ToolTipController = this.toolTip;
			this.cmbeDatabaseFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbeDatabaseFile_ButtonClick);
			this.cmbeDatabaseFile.EditValueChanged += new System.EventHandler(this.cmbeDatabaseFile_EditValueChanged);
			// 
			// xtpAdvanced
			// 
			this.xtpAdvanced.Controls.Add(this.tlblMDWFile);
			this.xtpAdvanced.Controls.Add(this.cmbeMDWFile);
			this.xtpAdvanced.Controls.Add(this.tlblPassword);
			this.xtpAdvanced.Controls.Add(this.tlblUser);
			this.xtpAdvanced.Controls.Add(this.teUser);
			this.xtpAdvanced.Controls.Add(this.tePassword);
			this.helpTopicProvider.SetHelpFile(this.xtpAdvanced, "");
			this.helpTopicProvider.SetHelpTopic(this.xtpAdvanced, "");
			this.xtpAdvanced.Name = "xtpAdvanced";
			resources.ApplyResources(this.xtpAdvanced, "xtpAdvanced");
			// 
			// tlblMDWFile
			// 
			resources.ApplyResources(this.tlblMDWFile, "tlblMDWFile");
			this.helpTopicProvider.SetHelpFile(this.tlblMDWFile, "");
			this.helpTopicProvider.SetHelpTopic(this.tlblMDWFile, "");
			this.tlblMDWFile.Name = "tlblMDWFile";
			// 
			// cmbeMDWFile
			// 
			resources.ApplyResources(this.cmbeMDWFile, "cmbeMDWFile");
			this.helpTopicProvider.SetHelpFile(this.cmbeMDWFile, "");
			this.helpTopicProvider.SetHelpTopic(this.cmbeMDWFile, "");
			this.cmbeMDWFile.Name = "cmbeMDWFile";
			this.cmbeMDWFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbeMDWFile.Properties.Buttons"))), resources.GetString("cmbeMDWFile.Properties.Buttons1"), ((int)(resources.GetObject("cmbeMDWFile.Properties.Buttons2"))), ((bool)(resources.GetObject("cmbeMDWFile.Properties.Buttons3"))), ((bool)(resources.GetObject("cmbeMDWFile.Properties.Buttons4"))), ((bool)(resources.GetObject("cmbeMDWFile.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbeMDWFile.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("cmbeMDWFile.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("cmbeMDWFile.Properties.Buttons8"), resources.GetObject("cmbeMDWFile.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbeMDWFile.Properties.Buttons10"))), ((bool)(resources.GetObject("cmbeMDWFile.Properties.Buttons11"))))});
			this.cmbeMDWFile.Properties.Sorted = true;
			this.cmbeMDWFile.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.cmbeMDWFile.ToolTipController = this.toolTip;
			this.cmbeMDWFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbeMDWFile_ButtonClick);
			this.cmbeMDWFile.EditValueChanged += new System.EventHandler(this.cmbeMDWFile_EditValueChanged);
			// 
			// tlblPassword
			// 
			resources.ApplyResources(this.tlblPassword, "tlblPassword");
			this.helpTopicProvider.SetHelpFile(this.tlblPassword, "");
			this.helpTopicProvider.SetHelpTopic(this.tlblPassword, "");
			this.tlblPassword.Name = "tlblPassword";
			// 
			// tlblUser
			// 
			resources.ApplyResources(this.tlblUser, "tlblUser");
			this.helpTopicProvider.SetHelpFile(this.tlblUser, "");
			this.helpTopicProvider.SetHelpTopic(this.tlblUser, "");
			this.tlblUser.Name = "tlblUser";
			// 
			// teUser
			// 
			resources.ApplyResources(this.teUser, "teUser");
			this.helpTopicProvider.SetHelpFile(this.teUser, "");
			this.helpTopicProvider.SetHelpTopic(this.teUser, "");
			this.teUser.Name = "teUser";
			this.teUser.ToolTipController = this.toolTip;
			this.teUser.EditValueChanged += new System.EventHandler(this.teUser_EditValueChanged);
			// 
			// tePassword
			// 
			resources.ApplyResources(this.tePassword, "tePassword");
			this.helpTopicProvider.SetHelpFile(this.tePassword, "");
			this.helpTopicProvider.SetHelpTopic(this.tePassword, "");
			this.tePassword.Name = "tePassword";
			this.tePassword.Properties.PasswordChar = '*';
			this.tePassword.ToolTipController = this.toolTip;
			this.tePassword.EditValueChanged += new System.EventHandler(this.tePassword_EditValueChanged);
			// 
			// AccessConnectionControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.xtcLogin);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "AccessConnectionControl";
			((System.ComponentModel.ISupportInitialize)(this.xtcLogin)).EndInit();
			this.xtcLogin.ResumeLayout(false);
			this.xtpBase.ResumeLayout(false);
			this.xtpBase.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ceSystemTables.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbeDatabaseFile.Properties)).EndInit();
			this.xtpAdvanced.ResumeLayout(false);
			this.xtpAdvanced.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbeMDWFile.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.teUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		
		#endregion
		private DevExpress.XtraTab.XtraTabControl xtcLogin;
		private DevExpress.XtraTab.XtraTabPage xtpBase;
		private DevExpress.XtraEditors.CheckEdit ceSystemTables;
		private DevExpress.XtraEditors.ComboBoxEdit cmbeDatabaseFile;
		private DevExpress.XtraTab.XtraTabPage xtpAdvanced;
		private DevExpress.XtraEditors.TextEdit teUser;
		private DevExpress.XtraEditors.TextEdit tePassword;
		private Quest.Toad.Controls.ToadLabel tlblPassword;
		private Quest.Toad.Controls.ToadLabel tlblUser;
		private Quest.Toad.Controls.ToadLabel tlblDatabaseFile;
		private Quest.Toad.Controls.ToadLabel tlblMDWFile;
		private DevExpress.XtraEditors.ComboBoxEdit cmbeMDWFile;
	}
}
