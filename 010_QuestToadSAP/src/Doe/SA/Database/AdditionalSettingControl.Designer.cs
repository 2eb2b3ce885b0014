namespace Quest.Toad.SAP.Doe.SA.Database
{
	partial class AdditionalSettingControl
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkEdit_includeChecksum = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit_createViews = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit_caseSensitivity = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit_trailBlankIgnore = new DevExpress.XtraEditors.CheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit_includeChecksum.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit_createViews.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit_caseSensitivity.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit_trailBlankIgnore.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// checkEdit_includeChecksum
			// 
			this.helpTopicProvider.SetHelpFile(this.checkEdit_includeChecksum, "");
			this.helpTopicProvider.SetHelpTopic(this.checkEdit_includeChecksum, "");
			this.checkEdit_includeChecksum.Location = new System.Drawing.Point(20, 87);
			this.checkEdit_includeChecksum.Name = "checkEdit_includeChecksum";
			this.checkEdit_includeChecksum.Properties.Caption = "Include checksum with each database page";
			this.checkEdit_includeChecksum.Size = new System.Drawing.Size(305, 19);
			this.checkEdit_includeChecksum.TabIndex = 7;
			// 
			// checkEdit_createViews
			// 
			this.helpTopicProvider.SetHelpFile(this.checkEdit_createViews, "");
			this.helpTopicProvider.SetHelpTopic(this.checkEdit_createViews, "");
			this.checkEdit_createViews.Location = new System.Drawing.Point(20, 63);
			this.checkEdit_createViews.Name = "checkEdit_createViews";
			this.checkEdit_createViews.Properties.Caption = "Create SYSCOLUMNS and SYSINDEXES views";
			this.checkEdit_createViews.Size = new System.Drawing.Size(305, 19);
			this.checkEdit_createViews.TabIndex = 6;
			// 
			// checkEdit_caseSensitivity
			// 
			this.helpTopicProvider.SetHelpFile(this.checkEdit_caseSensitivity, "");
			this.helpTopicProvider.SetHelpTopic(this.checkEdit_caseSensitivity, "");
			this.checkEdit_caseSensitivity.Location = new System.Drawing.Point(20, 40);
			this.checkEdit_caseSensitivity.Name = "checkEdit_caseSensitivity";
			this.checkEdit_caseSensitivity.Properties.Caption = "Case sensitivity for string comparisons";
			this.checkEdit_caseSensitivity.Size = new System.Drawing.Size(305, 19);
			this.checkEdit_caseSensitivity.TabIndex = 5;
			// 
			// checkEdit_trailBlankIgnore
			// 
			this.helpTopicProvider.SetHelpFile(this.checkEdit_trailBlankIgnore, "");
			this.helpTopicProvider.SetHelpTopic(this.checkEdit_trailBlankIgnore, "");
			this.checkEdit_trailBlankIgnore.Location = new System.Drawing.Point(20, 17);
			this.checkEdit_trailBlankIgnore.Name = "checkEdit_trailBlankIgnore";
			this.checkEdit_trailBlankIgnore.Properties.Caption = "Ignore trailing blanks in string comparisons";
			this.checkEdit_trailBlankIgnore.Size = new System.Drawing.Size(305, 19);
			this.checkEdit_trailBlankIgnore.TabIndex = 4;
			// 
			// AdditionalSettingControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkEdit_includeChecksum);
			this.Controls.Add(this.checkEdit_createViews);
			this.Controls.Add(this.checkEdit_caseSensitivity);
			this.Controls.Add(this.checkEdit_trailBlankIgnore);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "AdditionalSettingControl";
			this.Size = new System.Drawing.Size(428, 216);
			((System.ComponentModel.ISupportInitialize)(this.checkEdit_includeChecksum.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit_createViews.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit_caseSensitivity.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit_trailBlankIgnore.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraEditors.CheckEdit checkEdit_includeChecksum;
		private DevExpress.XtraEditors.CheckEdit checkEdit_createViews;
		private DevExpress.XtraEditors.CheckEdit checkEdit_caseSensitivity;
		private DevExpress.XtraEditors.CheckEdit checkEdit_trailBlankIgnore;
	}
}
