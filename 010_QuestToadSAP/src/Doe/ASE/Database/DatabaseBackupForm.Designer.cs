namespace Quest.Toad.SAP.Doe.ASE.Database
{
	partial class DatabaseBackupForm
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseBackupForm));
			this.doeDump = new Quest.Toad.Doe.Base.DoePageControl();
			this.ceVerify = new DevExpress.XtraEditors.CheckEdit();
			this.verificationCombo = new DevExpress.XtraEditors.ComboBoxEdit();
			this.simpleButtonChooseFile = new DevExpress.XtraEditors.SimpleButton();
			this.compressionCombo = new DevExpress.XtraEditors.ComboBoxEdit();
			this.ceCompression = new DevExpress.XtraEditors.CheckEdit();
			this.trlListCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
			this.ceRemote = new DevExpress.XtraEditors.CheckEdit();
			this.tePath = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.doeDump.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ceVerify.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.verificationCombo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.compressionCombo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceCompression.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trlListCombo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceRemote.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tePath.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// doeDump
			// 
			this.doeDump.Controls.Add(this.ceVerify);
			this.doeDump.Controls.Add(this.verificationCombo);
			this.doeDump.Controls.Add(this.simpleButtonChooseFile);
			this.doeDump.Controls.Add(this.compressionCombo);
			this.doeDump.Controls.Add(this.ceCompression);
			this.doeDump.Controls.Add(this.trlListCombo);
			this.doeDump.Controls.Add(this.ceRemote);
			this.doeDump.Controls.Add(this.tePath);
			this.doeDump.Controls.Add(this.labelControl1);
			resources.ApplyResources(this.doeDump, "doeDump");
			this.helpTopicProvider.SetHelpFile(this.doeDump, "");
			this.helpTopicProvider.SetHelpTopic(this.doeDump, "");
			this.doeDump.ImageIndex = 44;
			this.doeDump.Name = "doeDump";
			this.doeDump.ShowLabel = false;
			this.doeDump.ShowPage = true;
			// 
			// ceVerify
			// 
			resources.ApplyResources(this.ceVerify, "ceVerify");
			this.helpTopicProvider.SetHelpFile(this.ceVerify, "");
			this.helpTopicProvider.SetHelpTopic(this.ceVerify, "");
			this.ceVerify.Name = "ceVerify";
			this.ceVerify.Properties.Caption = resources.GetString("ceVerify.Properties.Caption");
			this.ceVerify.CheckedChanged += new System.EventHandler(this.ceVerify_CheckedChanged);
			// 
			// verificationCombo
			// 
			resources.ApplyResources(this.verificationCombo, "verificationCombo");
			this.helpTopicProvider.SetHelpFile(this.verificationCombo, "");
			this.helpTopicProvider.SetHelpTopic(this.verificationCombo, "");
			this.verificationCombo.Name = "verificationCombo";
			this.verificationCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("verificationCombo.Properties.Buttons"))))});
			this.verificationCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// simpleButtonChooseFile
			// 
			this.globalImageListManager.SetGlobalImages(this.simpleButtonChooseFile, null);
			this.helpTopicProvider.SetHelpFile(this.simpleButtonChooseFile, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonChooseFile, "");
			resources.ApplyResources(this.simpleButtonChooseFile, "simpleButtonChooseFile");
			this.simpleButtonChooseFile.Name = "simpleButtonChooseFile";
			this.simpleButtonChooseFile.Click += new System.EventHandler(this.simpleButtonChooseFile_Click);
			// 
			// compressionCombo
			// 
			resources.ApplyResources(this.compressionCombo, "compressionCombo");
			this.helpTopicProvider.SetHelpFile(this.compressionCombo, "");
			this.helpTopicProvider.SetHelpTopic(this.compressionCombo, "");
			this.compressionCombo.Name = "compressionCombo";
			this.compressionCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("compressionCombo.Properties.Buttons"))))});
			this.compressionCombo.Properties.Items.AddRange(new object[] {
			resources.GetString("compressionCombo.Properties.Items"),
			resources.GetString("compressionCombo.Properties.Items1"),
			resources.GetString("compressionCombo.Properties.Items2"),
			resources.GetString("compressionCombo.Properties.Items3"),
			resources.GetString("compressionCombo.Properties.Items4"),
			resources.GetString("compressionCombo.Properties.Items5"),
			resources.GetString("compressionCombo.Properties.Items6"),
			resources.GetString("compressionCombo.Properties.Items7"),
			resources.GetString("compressionCombo.Properties.Items8"),
			resources.GetString("compressionCombo.Properties.Items9"),
			resources.GetString("compressionCombo.Properties.Items10"),
			resources.GetString("compressionCombo.Properties.Items11")});
			this.compressionCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// ceCompression
			// 
			this.helpTopicProvider.SetHelpFile(this.ceCompression, "");
			this.helpTopicProvider.SetHelpTopic(this.ceCompression, "");
			resources.ApplyResources(this.ceCompression, "ceCompression");
			this.ceCompression.Name = "ceCompression";
			this.ceCompression.Properties.Caption = resources.GetString("ceCompression.Properties.Caption");
			this.ceCompression.CheckedChanged += new System.EventHandler(this.ceCompression_CheckedChanged);
			// 
			// trlListCombo
			// 
			resources.ApplyResources(this.trlListCombo, "trlListCombo");
			this.helpTopicProvider.SetHelpFile(this.trlListCombo, "");
			this.helpTopicProvider.SetHelpTopic(this.trlListCombo, "");
			this.trlListCombo.Name = "trlListCombo";
			this.trlListCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trlListCombo.Properties.Buttons"))))});
			this.trlListCombo.Trl = null;
			// 
			// ceRemote
			// 
			this.helpTopicProvider.SetHelpFile(this.ceRemote, "");
			this.helpTopicProvider.SetHelpTopic(this.ceRemote, "");
			resources.ApplyResources(this.ceRemote, "ceRemote");
			this.ceRemote.Name = "ceRemote";
			this.ceRemote.Properties.Caption = resources.GetString("ceRemote.Properties.Caption");
			this.ceRemote.CheckedChanged += new System.EventHandler(this.ceRemote_CheckedChanged);
			// 
			// tePath
			// 
			resources.ApplyResources(this.tePath, "tePath");
			this.helpTopicProvider.SetHelpFile(this.tePath, "");
			this.helpTopicProvider.SetHelpTopic(this.tePath, "");
			this.tePath.Name = "tePath";
			// 
			// labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.CheckFileExists = false;
			// 
			// DatabaseBackupForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doeDump);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.Name = "DatabaseBackupForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
			this.doeDump});
			this.ShowSqlPage = true;
			this.Controls.SetChildIndex(this.doeDump, 0);
			this.doeDump.ResumeLayout(false);
			this.doeDump.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ceVerify.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.verificationCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.compressionCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceCompression.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trlListCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceRemote.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tePath.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private Quest.Toad.Doe.Base.DoePageControl doeDump;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.CheckEdit ceRemote;
		private DevExpress.XtraEditors.TextEdit tePath;
		private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox trlListCombo;
		private DevExpress.XtraEditors.ComboBoxEdit compressionCombo;
		private DevExpress.XtraEditors.CheckEdit ceCompression;
		private DevExpress.XtraEditors.SimpleButton simpleButtonChooseFile;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private DevExpress.XtraEditors.ComboBoxEdit verificationCombo;
		private DevExpress.XtraEditors.CheckEdit ceVerify;
	}
}
