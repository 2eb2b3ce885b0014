namespace Quest.Toad.Oracle.Doe.Table.Copy {
	partial class CopyTableForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Quest.Toad.Doe.Base.DoePageControl doePageDefine;
		private System.Windows.Forms.Panel panelTitle;
		private Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl nameSchemaControl;
		private Quest.Toad.Oracle.Doe.Table.Data.DataTransferOptionsControl dataTransferOptionsControl;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyTableForm));
			this.doePageDefine = new Quest.Toad.Doe.Base.DoePageControl();
			this.dataTransferOptionsControl = new Quest.Toad.Oracle.Doe.Table.Data.DataTransferOptionsControl();
			this.panelTitle = new System.Windows.Forms.Panel();
			this.nameSchemaControl = new Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl();
			this.doePageDefine.SuspendLayout();
			this.panelTitle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// doePageDefine
			// 
			this.doePageDefine.Controls.Add(this.dataTransferOptionsControl);
			this.doePageDefine.Controls.Add(this.panelTitle);
			this.doePageDefine.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageDefine, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageDefine, "");
			this.doePageDefine.ImageIndex = 44;
			resources.ApplyResources(this.doePageDefine, "doePageDefine");
			this.doePageDefine.Name = "doePageDefine";
			this.doePageDefine.ShowLabel = false;
			this.doePageDefine.ShowPage = true;
			// 
			// dataTransferOptionsControl
			// 
			resources.ApplyResources(this.dataTransferOptionsControl, "dataTransferOptionsControl");
			this.helpTopicProvider.SetHelpFile(this.dataTransferOptionsControl, "");
			this.helpTopicProvider.SetHelpTopic(this.dataTransferOptionsControl, "");
			this.dataTransferOptionsControl.Name = "dataTransferOptionsControl";
			// 
			// panelTitle
			// 
			this.panelTitle.Controls.Add(this.nameSchemaControl);
			resources.ApplyResources(this.panelTitle, "panelTitle");
			this.helpTopicProvider.SetHelpFile(this.panelTitle, "");
			this.helpTopicProvider.SetHelpTopic(this.panelTitle, "");
			this.panelTitle.Name = "panelTitle";
			this.panelTitle.TabStop = true;
			// 
			// nameSchemaControl
			// 
			resources.ApplyResources(this.nameSchemaControl, "nameSchemaControl");
			this.helpTopicProvider.SetHelpFile(this.nameSchemaControl, "");
			this.helpTopicProvider.SetHelpTopic(this.nameSchemaControl, "");
			this.nameSchemaControl.Name = "nameSchemaControl";
			this.nameSchemaControl.NameLabel = "Name:";
			this.nameSchemaControl.ObjectName = "";
			this.nameSchemaControl.ObjectSchema = "";
			this.nameSchemaControl.SchemaLabel = "Schema:";
			this.nameSchemaControl.ShowName = true;
			this.nameSchemaControl.ShowSchema = true;
			// 
			// CopyTableForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doePageDefine);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "CopyTableForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageDefine});
			this.ShowSqlPage = true;
			this.Load += new System.EventHandler(this.CopyTableForm_Load);
			this.Controls.SetChildIndex(this.doePageDefine, 0);
			this.doePageDefine.ResumeLayout(false);
			this.panelTitle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
