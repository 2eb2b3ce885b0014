namespace Quest.Toad.SAP.Doe.ASE.Controls {
	partial class NameDatabaseOwnerControl {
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.SAP.Doe.ASE.Controls.NameDatabaseOwnerControl));
			this.panelSchemaName = new System.Windows.Forms.Panel();
			this.cbDatabase = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
			this.labelDatabase = new Quest.Toad.Controls.ToadLabel();
			this.labelName = new Quest.Toad.Controls.ToadLabel();
			this.name = new DevExpress.XtraEditors.TextEdit();
			this.panelObjectName = new System.Windows.Forms.Panel();
			this.panelOwnerName = new System.Windows.Forms.Panel();
			this.cbOwner = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
			this.labelOwner = new Quest.Toad.Controls.ToadLabel();
			this.panelSchemaName.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbDatabase.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.name.Properties)).BeginInit();
			this.panelObjectName.SuspendLayout();
			this.panelOwnerName.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbOwner.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panelSchemaName
			// 
			resources.ApplyResources(this.panelSchemaName, "panelSchemaName");
			this.panelSchemaName.Controls.Add(this.cbDatabase);
			this.panelSchemaName.Controls.Add(this.labelDatabase);
			helpTopicProvider.SetHelpFile(this.panelSchemaName, "");
			helpTopicProvider.SetHelpTopic(this.panelSchemaName, "");
			this.panelSchemaName.Name = "panelSchemaName";
			// 
			// cbDatabase
			// 
			resources.ApplyResources(this.cbDatabase, "cbDatabase");
			helpTopicProvider.SetHelpFile(this.cbDatabase, "");
			helpTopicProvider.SetHelpTopic(this.cbDatabase, "");
			this.cbDatabase.Name = "cbDatabase";
			this.cbDatabase.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbDatabase.Properties.Buttons"))))});
			this.cbDatabase.Trl = null;
			// 
			// labelDatabase
			// 
			resources.ApplyResources(this.labelDatabase, "labelDatabase");
			helpTopicProvider.SetHelpFile(this.labelDatabase, "");
			helpTopicProvider.SetHelpTopic(this.labelDatabase, "");
			this.labelDatabase.MinimumSize = new System.Drawing.Size(58, 0);
			this.labelDatabase.Name = "labelDatabase";
			// 
			// labelName
			// 
			resources.ApplyResources(this.labelName, "labelName");
			helpTopicProvider.SetHelpFile(this.labelName, "");
			helpTopicProvider.SetHelpTopic(this.labelName, "");
			this.labelName.MinimumSize = new System.Drawing.Size(58, 0);
			this.labelName.Name = "labelName";
			// 
			// name
			// 
			resources.ApplyResources(this.name, "name");
			helpTopicProvider.SetHelpFile(this.name, "");
			helpTopicProvider.SetHelpTopic(this.name, "");
			this.name.Name = "name";
			this.name.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.name_EditValueChanging);
			// 
			// panelObjectName
			// 
			resources.ApplyResources(this.panelObjectName, "panelObjectName");
			this.panelObjectName.Controls.Add(this.name);
			this.panelObjectName.Controls.Add(this.labelName);
			helpTopicProvider.SetHelpFile(this.panelObjectName, "");
			helpTopicProvider.SetHelpTopic(this.panelObjectName, "");
			this.panelObjectName.Name = "panelObjectName";
			// 
			// panelOwnerName
			// 
			resources.ApplyResources(this.panelOwnerName, "panelOwnerName");
			this.panelOwnerName.Controls.Add(this.cbOwner);
			this.panelOwnerName.Controls.Add(this.labelOwner);
			helpTopicProvider.SetHelpFile(this.panelOwnerName, "");
			helpTopicProvider.SetHelpTopic(this.panelOwnerName, "");
			this.panelOwnerName.Name = "panelOwnerName";
			// 
			// cbOwner
			// 
			resources.ApplyResources(this.cbOwner, "cbOwner");
			helpTopicProvider.SetHelpFile(this.cbOwner, "");
			helpTopicProvider.SetHelpTopic(this.cbOwner, "");
			this.cbOwner.Name = "cbOwner";
			this.cbOwner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbOwner.Properties.Buttons"))))});
			this.cbOwner.Trl = null;
			// 
			// labelOwner
			// 
			resources.ApplyResources(this.labelOwner, "labelOwner");
			helpTopicProvider.SetHelpFile(this.labelOwner, "");
			helpTopicProvider.SetHelpTopic(this.labelOwner, "");
			this.labelOwner.MinimumSize = new System.Drawing.Size(58, 0);
			this.labelOwner.Name = "labelOwner";
			// 
			// NameDatabaseOwnerControl
			// 
			this.Controls.Add(this.panelOwnerName);
			this.Controls.Add(this.panelSchemaName);
			this.Controls.Add(this.panelObjectName);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "NameDatabaseOwnerControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.NameSchemaControl_Load);
			this.panelSchemaName.ResumeLayout(false);
			this.panelSchemaName.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbDatabase.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.name.Properties)).EndInit();
			this.panelObjectName.ResumeLayout(false);
			this.panelObjectName.PerformLayout();
			this.panelOwnerName.ResumeLayout(false);
			this.panelOwnerName.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbOwner.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

		private System.Windows.Forms.Panel panelSchemaName;
		private Quest.Toad.Controls.ToadLabel labelDatabase;
		private Quest.Toad.Controls.ToadLabel labelName;
		private DevExpress.XtraEditors.TextEdit name;
		private System.Windows.Forms.Panel panelObjectName;
		private System.Windows.Forms.Panel panelOwnerName;
		private Quest.Toad.Controls.ToadLabel labelOwner;
		private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox cbDatabase;
		private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox cbOwner;
	}
}
