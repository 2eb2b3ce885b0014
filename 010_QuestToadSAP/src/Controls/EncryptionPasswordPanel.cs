/*
 * A panel that pairs a label with a masked text box. Label and Password read and write the Text of
 * the two controls directly, so the password is held only in the text box.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Quest.Toad.Controls;

namespace Quest.Toad.SAP.Controls
{
	public class EncryptionPasswordPanel : BaseUserControl
	{
		private System.ComponentModel.IContainer components;

		public EncryptionPasswordPanel()
		{
			InitializeComponent();
		}

		public string Label
		{
			get { return lPassword.Text; }
			set { lPassword.Text = value; }
		}

		/// <summary>
		/// The box shows '*' for each character, but this property returns the text as typed.
		/// </summary>
		public string Password
		{
			get { return tePassword.Text; }
			set { tePassword.Text = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EncryptionPasswordPanel));
			this.lPassword = new Toad.Controls.ToadLabel();
			this.tePassword = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lPassword
			// 
			resources.ApplyResources(this.lPassword, "lPassword");
			this.helpTopicProvider.SetHelpFile(this.lPassword, "");
			this.helpTopicProvider.SetHelpTopic(this.lPassword, "");
			this.lPassword.Name = "lPassword";
			// 
			// tePassword
			// 
			resources.ApplyResources(this.tePassword, "tePassword");
			this.helpTopicProvider.SetHelpFile(this.tePassword, "");
			this.helpTopicProvider.SetHelpTopic(this.tePassword, "");
			this.tePassword.Name = "tePassword";
			this.tePassword.Properties.PasswordChar = '*';
			// 
			// EncryptionPasswordPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tePassword);
			this.Controls.Add(this.lPassword);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "EncryptionPasswordPanel";
			((System.ComponentModel.ISupportInitialize)(this.tePassword.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private Toad.Controls.ToadLabel lPassword;
		private DevExpress.XtraEditors.TextEdit tePassword;
	}
}
