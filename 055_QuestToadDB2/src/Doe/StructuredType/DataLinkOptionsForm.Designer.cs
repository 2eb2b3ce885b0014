using Quest.Toad.DB2.DB;
using System;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Doe.StructuredType
{
	public sealed class DataLinkOptionsForm : BaseEditorForm
	{
		#region Controls

		DevExpress.XtraEditors.GroupControl groupBox1;
		DevExpress.XtraEditors.GroupControl groupBox2;
		DevExpress.XtraEditors.CheckEdit chkReqWriteToken;
		DevExpress.XtraEditors.GroupControl groupBox3;
		DevExpress.XtraEditors.CheckEdit rbUnlinkRestore;
		DevExpress.XtraEditors.CheckEdit rbUnlinkDelete;
		DevExpress.XtraEditors.SimpleButton simpleButton1;
		DevExpress.XtraEditors.SimpleButton simpleButton2;
		DevExpress.XtraEditors.CheckEdit chkSupportPointInTymeRecovery;
		DevExpress.XtraEditors.CheckEdit rbReadByFS;
		DevExpress.XtraEditors.CheckEdit rbReadByDB;
		DevExpress.XtraEditors.CheckEdit rbWriteByDM;
		DevExpress.XtraEditors.CheckEdit rbWriteByFS;
		DevExpress.XtraEditors.CheckEdit rbWriteBlock;
		#endregion
		DBTypeOptions m_targetOptions;

		public DataLinkOptionsForm()
		{
			Connection = Quest.Toad.Util.Global.CurrentConnection;
			InitializeComponent();

            FormHelpFile = "TS90.chm";
            FormHelpTopic = "96";
			SetCaption(Quest.Toad.Util.Global.GetString("Datalink Options"));
		}

		public DataLinkOptionsForm(DBTypeOptions options)
			: this()
		{
			this.m_targetOptions = options;

			if (m_targetOptions == null)
			{
				return;
			}

			this.rbReadByDB.Checked = m_targetOptions.ReadPermission == DataLinkFilePermissions.ByDatabase;
			this.rbReadByFS.Checked = m_targetOptions.ReadPermission == DataLinkFilePermissions.ByFileSystem;

			this.rbWriteByFS.Checked = m_targetOptions.WritePermission == DataLinkFilePermissions.ByFileSystem;
			this.rbWriteByDM.Checked = m_targetOptions.WritePermission == DataLinkFilePermissions.ByManager;
			this.rbWriteBlock.Checked = m_targetOptions.WritePermission == DataLinkFilePermissions.BlockDirectUpdates;

			this.rbUnlinkRestore.Checked = m_targetOptions.UnlinkAction == DataLinkUnlinkAction.RestoreFilePermissions; 
			this.rbUnlinkDelete.Checked = m_targetOptions.UnlinkAction == DataLinkUnlinkAction.DeleteFile;

			if (!rbReadByDB.Checked && !rbReadByFS.Checked)
			{
				rbReadByFS.Checked = true;
			}
			if (!rbWriteByFS.Checked && !rbWriteBlock.Checked && !rbWriteByDM.Checked)
			{
				rbWriteByFS.Checked = true;
			}
			if (!rbUnlinkRestore.Checked && !rbUnlinkDelete.Checked)
			{
				this.rbUnlinkRestore.Checked = true;
			}


			this.chkReqWriteToken.Checked = this.m_targetOptions.IsRequiresWriteToken == BoolOptionValues.Yes;
			this.chkSupportPointInTymeRecovery.Checked = this.m_targetOptions.IsSupportPointInTimeRecovery == BoolOptionValues.Yes;



			checkEnabled();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataLinkOptionsForm));
			this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
			this.rbReadByFS = new DevExpress.XtraEditors.CheckEdit();
			this.rbReadByDB = new DevExpress.XtraEditors.CheckEdit();
			this.groupBox2 = new DevExpress.XtraEditors.GroupControl();
			this.rbWriteByDM = new DevExpress.XtraEditors.CheckEdit();
			this.rbWriteByFS = new DevExpress.XtraEditors.CheckEdit();
			this.rbWriteBlock = new DevExpress.XtraEditors.CheckEdit();
			this.chkReqWriteToken = new DevExpress.XtraEditors.CheckEdit();
			this.groupBox3 = new DevExpress.XtraEditors.GroupControl();
			this.rbUnlinkRestore = new DevExpress.XtraEditors.CheckEdit();
			this.rbUnlinkDelete = new DevExpress.XtraEditors.CheckEdit();
			this.chkSupportPointInTymeRecovery = new DevExpress.XtraEditors.CheckEdit();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbReadByFS.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbReadByDB.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbWriteByDM.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbWriteByFS.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbWriteBlock.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkReqWriteToken.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbUnlinkRestore.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbUnlinkDelete.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSupportPointInTymeRecovery.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbReadByFS);
			this.groupBox1.Controls.Add(this.rbReadByDB);
			this.helpTopicProvider.SetHelpFile(this.groupBox1, "");
			this.helpTopicProvider.SetHelpTopic(this.groupBox1, "");
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			// 
			// rbReadByFS
			// 
			resources.ApplyResources(this.rbReadByFS, "rbReadByFS");
			this.helpTopicProvider.SetHelpFile(this.rbReadByFS, "");
			this.helpTopicProvider.SetHelpTopic(this.rbReadByFS, "");
			this.rbReadByFS.Name = "rbReadByFS";
			this.rbReadByFS.Properties.Caption = resources.GetString("rbReadByFS.Properties.Caption");
			this.rbReadByFS.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
			this.rbReadByFS.Properties.RadioGroupIndex = 0;
			this.rbReadByFS.CheckedChanged += new System.EventHandler(this.rbReadByFS_CheckedChanged);
			// 
			// rbReadByDB
			// 
			resources.ApplyResources(this.rbReadByDB, "rbReadByDB");
			this.helpTopicProvider.SetHelpFile(this.rbReadByDB, "");
			this.helpTopicProvider.SetHelpTopic(this.rbReadByDB, "");
			this.rbReadByDB.Name = "rbReadByDB";
			this.rbReadByDB.Properties.Caption = resources.GetString("rdbDefault.Properties.Caption");
			this.rbReadByDB.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
			this.rbReadByDB.Properties.RadioGroupIndex = 0;
			this.rbReadByDB.TabStop = false;
			this.rbReadByDB.CheckedChanged += new System.EventHandler(this.rbReadByFS_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rbWriteByDM);
			this.groupBox2.Controls.Add(this.rbWriteByFS);
			this.groupBox2.Controls.Add(this.rbWriteBlock);
			this.groupBox2.Controls.Add(this.chkReqWriteToken);
			this.helpTopicProvider.SetHelpFile(this.groupBox2, "");
			this.helpTopicProvider.SetHelpTopic(this.groupBox2, "");
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			// 
			// rbWriteByDM
			// 
			resources.ApplyResources(this.rbWriteByDM, "rbWriteByDM");
			this.helpTopicProvider.SetHelpFile(this.rbWriteByDM, "");
			this.helpTopicProvider.SetHelpTopic(this.rbWriteByDM, "");
			this.rbWriteByDM.Name = "rbWriteByDM";
			this.rbWriteByDM.Properties.Caption = resources.GetString("rbWriteByDM.Properties.Caption");
			this.rbWriteByDM.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
			this.rbWriteByDM.Properties.RadioGroupIndex = 2;
			this.rbWriteByDM.TabStop = false;
			this.rbWriteByDM.CheckedChanged += new System.EventHandler(this.rbReadByFS_CheckedChanged);
			// 
			// rbWriteByFS
			// 
			resources.ApplyResources(this.rbWriteByFS, "rbWriteByFS");
			this.helpTopicProvider.SetHelpFile(this.rbWriteByFS, "");
			this.helpTopicProvider.SetHelpTopic(this.rbWriteByFS, "");
			this.rbWriteByFS.Name = "rbWriteByFS";
			this.rbWriteByFS.Properties.Caption = resources.GetString("rbWriteByFS.Properties.Caption");
			this.rbWriteByFS.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
			this.rbWriteByFS.Properties.RadioGroupIndex = 2;
			this.rbWriteByFS.CheckedChanged += new System.EventHandler(this.rbReadByFS_CheckedChanged);
			// 
			// rbWriteBlock
			// 
			resources.ApplyResources(this.rbWriteBlock, "rbWriteBlock");
			this.helpTopicProvider.SetHelpFile(this.rbWriteBlock, "");
			this.helpTopicProvider.SetHelpTopic(this.rbWriteBlock, "");
			this.rbWriteBlock.Name = "rbWriteBlock";
			this.rbWriteBlock.Properties.Caption = resources.GetString("rbWriteBlock.Properties.Caption");
			this.rbWriteBlock.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
			this.rbWriteBlock.Properties.RadioGroupIndex = 2;
			this.rbWriteBlock.TabStop = false;
			this.rbWriteBlock.CheckedChanged += new System.EventHandler(this.rbReadByFS_CheckedChanged);
			// 
			// chkReqWriteToken
			// 
			this.helpTopicProvider.SetHelpFile(this.chkReqWriteToken, "");
			this.helpTopicProvider.SetHelpTopic(this.chkReqWriteToken, "");
			resources.ApplyResources(this.chkReqWriteToken, "chkReqWriteToken");
			this.chkReqWriteToken.Name = "chkReqWriteToken";
			this.chkReqWriteToken.Properties.Caption = resources.GetString("chkReqWriteToken.Properties.Caption");
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.rbUnlinkRestore);
			this.groupBox3.Controls.Add(this.rbUnlinkDelete);
			this.helpTopicProvider.SetHelpFile(this.groupBox3, "");
			this.helpTopicProvider.SetHelpTopic(this.groupBox3, "");
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			// 
			// rbUnlinkRestore
			// 
			resources.ApplyResources(this.rbUnlinkRestore, "rbUnlinkRestore");
			this.helpTopicProvider.SetHelpFile(this.rbUnlinkRestore, "");
			this.helpTopicProvider.SetHelpTopic(this.rbUnlinkRestore, "");
			this.rbUnlinkRestore.Name = "rbUnlinkRestore";
			this.rbUnlinkRestore.Properties.Caption = resources.GetString("rbUnlinkRestore.Properties.Caption");
			this.rbUnlinkRestore.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
			this.rbUnlinkRestore.Properties.RadioGroupIndex = 1;
			// 
			// rbUnlinkDelete
			// 
			resources.ApplyResources(this.rbUnlinkDelete, "rbUnlinkDelete");
			this.helpTopicProvider.SetHelpFile(this.rbUnlinkDelete, "");
			this.helpTopicProvider.SetHelpTopic(this.rbUnlinkDelete, "");
			this.rbUnlinkDelete.Name = "rbUnlinkDelete";
			this.rbUnlinkDelete.Properties.Caption = resources.GetString("rbUnlinkDelete.Properties.Caption");
			this.rbUnlinkDelete.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
			this.rbUnlinkDelete.Properties.RadioGroupIndex = 1;
			this.rbUnlinkDelete.TabStop = false;
			// 
			// chkSupportPointInTymeRecovery
			// 
			this.helpTopicProvider.SetHelpFile(this.chkSupportPointInTymeRecovery, "");
			this.helpTopicProvider.SetHelpTopic(this.chkSupportPointInTymeRecovery, "");
			resources.ApplyResources(this.chkSupportPointInTymeRecovery, "chkSupportPointInTymeRecovery");
			this.chkSupportPointInTymeRecovery.Name = "chkSupportPointInTymeRecovery";
			this.chkSupportPointInTymeRecovery.Properties.Caption = resources.GetString("chkSupportPointInTymeRecovery.Properties.Caption");
			// 
			// simpleButton1
			// 
			resources.ApplyResources(this.simpleButton1, "simpleButton1");
			this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.helpTopicProvider.SetHelpFile(this.simpleButton1, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButton1, "");
			this.simpleButton1.Name = "simpleButton1";
			// 
			// simpleButton2
			// 
			resources.ApplyResources(this.simpleButton2, "simpleButton2");
			this.simpleButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.helpTopicProvider.SetHelpFile(this.simpleButton2, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButton2, "");
			this.simpleButton2.Name = "simpleButton2";
			// 
			// DataLinkOptionsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.simpleButton2);
			this.Controls.Add(this.simpleButton1);
			this.Controls.Add(this.chkSupportPointInTymeRecovery);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "DataLinkOptionsForm";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DataLinkOptionsForm_Closing);
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rbReadByFS.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbReadByDB.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rbWriteByDM.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbWriteByFS.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbWriteBlock.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkReqWriteToken.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rbUnlinkRestore.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbUnlinkDelete.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSupportPointInTymeRecovery.Properties)).EndInit();
			this.ResumeLayout(false);

		}



		private void collectDatalinkOptions()
		{
			if (m_targetOptions == null)
			{
				return;
			}

			m_targetOptions.ReadPermission = rbReadByDB.Checked ? DataLinkFilePermissions.ByDatabase : DataLinkFilePermissions.ByFileSystem;

			m_targetOptions.WritePermission = rbWriteByFS.Checked ? DataLinkFilePermissions.ByFileSystem : rbWriteBlock.Checked ? DataLinkFilePermissions.BlockDirectUpdates : DataLinkFilePermissions.ByManager;
			m_targetOptions.IsRequiresWriteToken = chkReqWriteToken.Properties.Enabled ? chkReqWriteToken.Checked ? BoolOptionValues.Yes : BoolOptionValues.No : BoolOptionValues.Null;
			m_targetOptions.IsSupportPointInTimeRecovery = chkSupportPointInTymeRecovery.Properties.Enabled ? (chkSupportPointInTymeRecovery.Checked ? BoolOptionValues.Yes : BoolOptionValues.No) : BoolOptionValues.Null;

			m_targetOptions.UnlinkAction = rbUnlinkRestore.Enabled ? (rbUnlinkRestore.Checked ? DataLinkUnlinkAction.RestoreFilePermissions : DataLinkUnlinkAction.DeleteFile) : DataLinkUnlinkAction.No;
		}

		private void checkEnabled()
		{
			this.rbReadByDB.Enabled = !rbWriteByFS.Checked;
			this.chkSupportPointInTymeRecovery.Properties.Enabled = !rbWriteByFS.Checked;
			this.rbUnlinkRestore.Enabled = !rbWriteByFS.Checked;
			this.rbReadByFS.Enabled = !rbWriteByDM.Checked;

			this.rbUnlinkDelete.Enabled = !rbReadByFS.Checked;

			if (!rbUnlinkDelete.Enabled)
			{
				this.rbUnlinkRestore.Checked = true;
			}

			this.rbWriteByFS.Enabled = !rbReadByDB.Checked;
			this.rbWriteByDM.Enabled = rbReadByDB.Checked;
			this.chkReqWriteToken.Properties.Enabled = rbWriteByDM.Checked;

			this.rbReadByFS.Refresh();
			this.rbReadByDB.Refresh();
			this.rbWriteByFS.Refresh();
			this.rbWriteBlock.Refresh();
			this.rbWriteByDM.Refresh();
			this.rbUnlinkRestore.Refresh();
			this.rbUnlinkDelete.Refresh();
			this.chkSupportPointInTymeRecovery.Refresh();
			this.chkReqWriteToken.Refresh();
		}

		#region Public Methods

		public DBTypeOptions TargetTypeOptions
		{
			get
			{
				return this.m_targetOptions;
			}
			set
			{
				this.m_targetOptions = value;
			}
		}

		#endregion

		private void DataLinkOptionsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				collectDatalinkOptions();
			}
		}

		private void rbReadByFS_CheckedChanged(object sender, EventArgs e)
		{
			checkEnabled();
		}
	}
}
