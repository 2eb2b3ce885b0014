using Quest.Toad.BrokerFactory;

namespace Quest.Toad.SAP.Doe.SA.LoginPolicy
{
	public partial class LoginPolicyEditForm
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
			if (disposing && components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginPolicyEditForm));
			this.loginPolicyEdit = new DevExpress.XtraEditors.TextEdit();
			this.toadLabel1 = new Quest.Toad.Controls.ToadLabel();
			this.doePageControlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
			this.btnReset = new DevExpress.XtraEditors.SimpleButton();
			this.toadLabel3 = new Quest.Toad.Controls.ToadLabel();
			this.toadLabel2 = new Quest.Toad.Controls.ToadLabel();
			this.livePropertyGridLoginPolicyOptions = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.teComments = new DevExpress.XtraEditors.MemoEdit();
			((System.ComponentModel.ISupportInitialize)(this.loginPolicyEdit.Properties)).BeginInit();
			this.doePageControlGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teComments.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// globalImageListManager
			// 
			this.globalImageListManager.SetGlobalImages(this.toolTip, null);
			// 
			// loginPolicyEdit
			// 
			resources.ApplyResources(this.loginPolicyEdit, "loginPolicyEdit");
			this.helpTopicProvider.SetHelpFile(this.loginPolicyEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.loginPolicyEdit, "");
			this.loginPolicyEdit.Name = "loginPolicyEdit";
			// 
			// toadLabel1
			// 
			resources.ApplyResources(this.toadLabel1, "toadLabel1");
			this.globalImageListManager.SetGlobalImages(this.toadLabel1, null);
			this.helpTopicProvider.SetHelpFile(this.toadLabel1, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel1, "");
			this.toadLabel1.Name = "toadLabel1";
			// 
			// DoePageControlGeneral
			// 
			this.doePageControlGeneral.Controls.Add(this.btnReset);
			this.doePageControlGeneral.Controls.Add(this.toadLabel3);
			this.doePageControlGeneral.Controls.Add(this.toadLabel2);
			this.doePageControlGeneral.Controls.Add(this.livePropertyGridLoginPolicyOptions);
			this.doePageControlGeneral.Controls.Add(this.loginPolicyEdit);
			this.doePageControlGeneral.Controls.Add(this.toadLabel1);
			this.doePageControlGeneral.Controls.Add(this.teComments);
			resources.ApplyResources(this.doePageControlGeneral, "doePageControlGeneral");
			this.helpTopicProvider.SetHelpFile(this.doePageControlGeneral, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControlGeneral, "");
			this.doePageControlGeneral.ImageIndex = 44;
			this.doePageControlGeneral.Name = "doePageControlGeneral";
			this.doePageControlGeneral.ShowLabel = false;
			this.doePageControlGeneral.ShowPage = true;
			// 
			// btnReset
			// 
			resources.ApplyResources(this.btnReset, "btnReset");
			this.globalImageListManager.SetGlobalImages(this.btnReset, null);
			this.helpTopicProvider.SetHelpFile(this.btnReset, "");
			this.helpTopicProvider.SetHelpTopic(this.btnReset, "");
			this.btnReset.Name = "btnReset";
			this.btnReset.TabStop = false;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// toadLabel3
			// 
			resources.ApplyResources(this.toadLabel3, "toadLabel3");
			this.globalImageListManager.SetGlobalImages(this.toadLabel3, null);
			this.helpTopicProvider.SetHelpFile(this.toadLabel3, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel3, "");
			this.toadLabel3.Name = "toadLabel3";
			// 
			// toadLabel2
			// 
			resources.ApplyResources(this.toadLabel2, "toadLabel2");
			this.globalImageListManager.SetGlobalImages(this.toadLabel2, null);
			this.helpTopicProvider.SetHelpFile(this.toadLabel2, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabel2, "");
			this.toadLabel2.Name = "toadLabel2";
			// 
			// LivePropertyGridLoginPolicyOptions
			// 
			this.helpTopicProvider.SetHelpFile(this.livePropertyGridLoginPolicyOptions, "");
			this.helpTopicProvider.SetHelpTopic(this.livePropertyGridLoginPolicyOptions, "");
			resources.ApplyResources(this.livePropertyGridLoginPolicyOptions, "livePropertyGridLoginPolicyOptions");
			this.livePropertyGridLoginPolicyOptions.Name = "livePropertyGridLoginPolicyOptions";
			this.livePropertyGridLoginPolicyOptions.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			// 
			// teComments
			// 
			resources.ApplyResources(this.teComments, "teComments");
			this.helpTopicProvider.SetHelpFile(this.teComments, "");
			this.helpTopicProvider.SetHelpTopic(this.teComments, "");
			this.teComments.Name = "teComments";
			// 
			// LoginPolicyEditForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doePageControlGeneral);
			this.helpTopicProvider.SetHelpFile(this, "toad.chm");
			this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
			this.Name = "LoginPolicyEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlGeneral});
			this.ShowSqlPage = true;
			this.Controls.SetChildIndex(this.doePageControlGeneral, 0);
			((System.ComponentModel.ISupportInitialize)(this.loginPolicyEdit.Properties)).EndInit();
			this.doePageControlGeneral.ResumeLayout(false);
			this.doePageControlGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.teComments.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraEditors.TextEdit loginPolicyEdit;
		private Quest.Toad.Controls.ToadLabel toadLabel1;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlGeneral;
		private GlobalizedProperties.LivePropertyGrid livePropertyGridLoginPolicyOptions;
		private Quest.Toad.Controls.ToadLabel toadLabel2;
		private Quest.Toad.Controls.ToadLabel toadLabel3;
		private DevExpress.XtraEditors.MemoEdit teComments;
		private DevExpress.XtraEditors.SimpleButton btnReset;
	}
}
