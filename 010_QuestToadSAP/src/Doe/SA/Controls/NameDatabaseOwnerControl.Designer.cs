namespace Quest.Toad.SAP.Doe.SA.Controls
{
    partial class NameDatabaseOwnerControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.SAP.Doe.SA.Controls.NameDatabaseOwnerControl));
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
            this.helpTopicProvider.SetHelpFile(this.panelSchemaName, "");
            this.helpTopicProvider.SetHelpTopic(this.panelSchemaName, "");
            this.panelSchemaName.Name = "panelSchemaName";
            // 
            // cbDatabase
            // 
            resources.ApplyResources(this.cbDatabase, "cbDatabase");
            this.helpTopicProvider.SetHelpFile(this.cbDatabase, "");
            this.helpTopicProvider.SetHelpTopic(this.cbDatabase, "");
            this.cbDatabase.Name = "cbDatabase";
            this.cbDatabase.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbDatabase.Properties.Buttons"))))});
            this.cbDatabase.Trl = null;
            // 
            // labelDatabase
            // 
            resources.ApplyResources(this.labelDatabase, "labelDatabase");
            this.helpTopicProvider.SetHelpFile(this.labelDatabase, "");
            this.helpTopicProvider.SetHelpTopic(this.labelDatabase, "");
            this.labelDatabase.MinimumSize = new System.Drawing.Size(58, 0);
            this.labelDatabase.Name = "labelDatabase";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.helpTopicProvider.SetHelpFile(this.labelName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelName, "");
            this.labelName.MinimumSize = new System.Drawing.Size(58, 0);
            this.labelName.Name = "labelName";
            // 
            // name
            // 
            resources.ApplyResources(this.name, "name");
            this.helpTopicProvider.SetHelpFile(this.name, "");
            this.helpTopicProvider.SetHelpTopic(this.name, "");
            this.name.Name = "name";
            this.name.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.name_EditValueChanging);
            // 
            // panelObjectName
            // 
            resources.ApplyResources(this.panelObjectName, "panelObjectName");
            this.panelObjectName.Controls.Add(this.name);
            this.panelObjectName.Controls.Add(this.labelName);
            this.helpTopicProvider.SetHelpFile(this.panelObjectName, "");
            this.helpTopicProvider.SetHelpTopic(this.panelObjectName, "");
            this.panelObjectName.Name = "panelObjectName";
            // 
            // panelOwnerName
            // 
            resources.ApplyResources(this.panelOwnerName, "panelOwnerName");
            this.panelOwnerName.Controls.Add(this.cbOwner);
            this.panelOwnerName.Controls.Add(this.labelOwner);
            this.helpTopicProvider.SetHelpFile(this.panelOwnerName, "");
            this.helpTopicProvider.SetHelpTopic(this.panelOwnerName, "");
            this.panelOwnerName.Name = "panelOwnerName";
            // 
            // cbOwner
            // 
            resources.ApplyResources(this.cbOwner, "cbOwner");
            this.helpTopicProvider.SetHelpFile(this.cbOwner, "");
            this.helpTopicProvider.SetHelpTopic(this.cbOwner, "");
            this.cbOwner.Name = "cbOwner";
            this.cbOwner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbOwner.Properties.Buttons"))))});
            this.cbOwner.Trl = null;
            // 
            // labelOwner
            // 
            resources.ApplyResources(this.labelOwner, "labelOwner");
            this.helpTopicProvider.SetHelpFile(this.labelOwner, "");
            this.helpTopicProvider.SetHelpTopic(this.labelOwner, "");
            this.labelOwner.MinimumSize = new System.Drawing.Size(58, 0);
            this.labelOwner.Name = "labelOwner";
            // 
            // NameDatabaseOwnerControl
            // 
            this.Controls.Add(this.panelOwnerName);
            this.Controls.Add(this.panelSchemaName);
            this.Controls.Add(this.panelObjectName);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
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
