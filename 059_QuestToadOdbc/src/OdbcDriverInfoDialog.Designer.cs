using Quest.Toad.Gui;

namespace Quest.Toad.Odbc
{
	partial class OdbcDriverInfoDialog  : BaseDialogForm {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.Odbc.OdbcDriverInfoDialog));
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.btnContinue = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // pbImage
            // 
            this.helpTopicProvider.SetHelpFile(this.pbImage, "");
            this.helpTopicProvider.SetHelpTopic(this.pbImage, "");
            resources.ApplyResources(this.pbImage, "pbImage");
            this.pbImage.Name = "pbImage";
            this.toolTip.SetSuperTip(this.pbImage, null);
            this.pbImage.TabStop = false;
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.helpTopicProvider.SetHelpFile(this.messageLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.messageLabel, "");
            this.messageLabel.Name = "messageLabel";
            this.toolTip.SetSuperTip(this.messageLabel, null);
            this.messageLabel.UseMnemonic = false;
            // 
			// btnContinue
            // 
            resources.ApplyResources(this.btnContinue, "btnContinue");
            this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.helpTopicProvider.SetHelpFile(this.btnContinue, "");
            this.helpTopicProvider.SetHelpTopic(this.btnContinue, "");
            this.btnContinue.Name = "btnContinue";
			// 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpTopicProvider.SetHelpFile(this.btnCancel, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCancel, "");
            this.btnCancel.Name = "btnCancel";
            // 
            // OdbcDriverInfoDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.pbImage);
            this.Controls.Add(this.messageLabel);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "OdbcDriverInfoDialog";
            this.toolTip.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.PictureBox pbImage;
		private System.Windows.Forms.Label messageLabel;
		private DevExpress.XtraEditors.SimpleButton btnContinue;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
	}
}
