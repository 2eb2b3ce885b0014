namespace Quest.Toad.SAPHana.Controls
{
    partial class NameSchemaTypeControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NameSchemaTypeControl));
            this.panelObjectName = new System.Windows.Forms.Panel();
            this.name = new DevExpress.XtraEditors.TextEdit();
            this.labelName = new Quest.Toad.Controls.ToadLabel();
            this.panelSchemaName = new System.Windows.Forms.Panel();
            this.trlcbSchema = new TrlListComboBox();
            this.labelSchema = new Quest.Toad.Controls.ToadLabel();
            this.panelOwnerName = new System.Windows.Forms.Panel();
            this.trlcbType = new TrlListComboBox();
            this.labelType = new Quest.Toad.Controls.ToadLabel();
            this.plComment = new System.Windows.Forms.Panel();
            this.txtComment = new DevExpress.XtraEditors.TextEdit();
            this.lbComment = new Quest.Toad.Controls.ToadLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listTemporary = new TrlListComboBox();
            this.lbTemporary = new Quest.Toad.Controls.ToadLabel();
            this.panelObjectName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.name.Properties)).BeginInit();
            this.panelSchemaName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbSchema.Properties)).BeginInit();
            this.panelOwnerName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbType.Properties)).BeginInit();
            this.plComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listTemporary.Properties)).BeginInit();
            this.SuspendLayout();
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
            // name
            // 
            resources.ApplyResources(this.name, "name");
            this.helpTopicProvider.SetHelpFile(this.name, "");
            this.helpTopicProvider.SetHelpTopic(this.name, "");
            this.name.Name = "name";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.helpTopicProvider.SetHelpFile(this.labelName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelName, "");
            this.labelName.Name = "labelName";
            // 
            // panelSchemaName
            // 
            resources.ApplyResources(this.panelSchemaName, "panelSchemaName");
            this.panelSchemaName.Controls.Add(this.trlcbSchema);
            this.panelSchemaName.Controls.Add(this.labelSchema);
            this.helpTopicProvider.SetHelpFile(this.panelSchemaName, "");
            this.helpTopicProvider.SetHelpTopic(this.panelSchemaName, "");
            this.panelSchemaName.Name = "panelSchemaName";
            // 
            // trlcbSchema
            // 
            resources.ApplyResources(this.trlcbSchema, "trlcbSchema");
            this.helpTopicProvider.SetHelpFile(this.trlcbSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.trlcbSchema, "");
            this.trlcbSchema.Name = "trlcbSchema";
            this.trlcbSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trlcbSchema.Properties.Buttons"))))});
            this.trlcbSchema.Trl = null;
            this.trlcbSchema.TrlWithOwner = null;
            this.trlcbSchema.SelectedIndexChanged += new System.EventHandler(this.trlcbSchema_SelectedIndexChanged);
            // 
            // labelSchema
            // 
            resources.ApplyResources(this.labelSchema, "labelSchema");
            this.helpTopicProvider.SetHelpFile(this.labelSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.labelSchema, "");
            this.labelSchema.Name = "labelSchema";
            // 
            // panelOwnerName
            // 
            resources.ApplyResources(this.panelOwnerName, "panelOwnerName");
            this.panelOwnerName.Controls.Add(this.trlcbType);
            this.panelOwnerName.Controls.Add(this.labelType);
            this.helpTopicProvider.SetHelpFile(this.panelOwnerName, "");
            this.helpTopicProvider.SetHelpTopic(this.panelOwnerName, "");
            this.panelOwnerName.Name = "panelOwnerName";
            // 
            // trlcbType
            // 
            resources.ApplyResources(this.trlcbType, "trlcbType");
            this.helpTopicProvider.SetHelpFile(this.trlcbType, "");
            this.helpTopicProvider.SetHelpTopic(this.trlcbType, "");
            this.trlcbType.Name = "trlcbType";
            this.trlcbType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trlcbType.Properties.Buttons"))))});
            this.trlcbType.Trl = null;
            this.trlcbType.TrlWithOwner = null;
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.helpTopicProvider.SetHelpFile(this.labelType, "");
            this.helpTopicProvider.SetHelpTopic(this.labelType, "");
            this.labelType.Name = "labelType";
            // 
            // plComment
            // 
            resources.ApplyResources(this.plComment, "plComment");
            this.plComment.Controls.Add(this.txtComment);
            this.plComment.Controls.Add(this.lbComment);
            this.helpTopicProvider.SetHelpFile(this.plComment, "");
            this.helpTopicProvider.SetHelpTopic(this.plComment, "");
            this.plComment.Name = "plComment";
            // 
            // txtComment
            // 
            resources.ApplyResources(this.txtComment, "txtComment");
            this.helpTopicProvider.SetHelpFile(this.txtComment, "");
            this.helpTopicProvider.SetHelpTopic(this.txtComment, "");
            this.txtComment.Name = "txtComment";
            // 
            // lbComment
            // 
            resources.ApplyResources(this.lbComment, "lbComment");
            this.helpTopicProvider.SetHelpFile(this.lbComment, "");
            this.helpTopicProvider.SetHelpTopic(this.lbComment, "");
            this.lbComment.Name = "lbComment";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.listTemporary);
            this.panel1.Controls.Add(this.lbTemporary);
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // listTemporary
            // 
            resources.ApplyResources(this.listTemporary, "listTemporary");
            this.helpTopicProvider.SetHelpFile(this.listTemporary, "");
            this.helpTopicProvider.SetHelpTopic(this.listTemporary, "");
            this.listTemporary.Name = "listTemporary";
            this.listTemporary.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("listTemporary.Properties.Buttons"))))});
            this.listTemporary.Trl = null;
            this.listTemporary.TrlWithOwner = null;
            // 
            // lbTemporary
            // 
            resources.ApplyResources(this.lbTemporary, "lbTemporary");
            this.helpTopicProvider.SetHelpFile(this.lbTemporary, "");
            this.helpTopicProvider.SetHelpTopic(this.lbTemporary, "");
            this.lbTemporary.Name = "lbTemporary";
            // 
            // NameSchemaTypeControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.plComment);
            this.Controls.Add(this.panelOwnerName);
            this.Controls.Add(this.panelSchemaName);
            this.Controls.Add(this.panelObjectName);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "NameSchemaTypeControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.NameSchemaControl_Load);
            this.panelObjectName.ResumeLayout(false);
            this.panelObjectName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.name.Properties)).EndInit();
            this.panelSchemaName.ResumeLayout(false);
            this.panelSchemaName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbSchema.Properties)).EndInit();
            this.panelOwnerName.ResumeLayout(false);
            this.panelOwnerName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trlcbType.Properties)).EndInit();
            this.plComment.ResumeLayout(false);
            this.plComment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listTemporary.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelObjectName;
        private DevExpress.XtraEditors.TextEdit name;
        private Quest.Toad.Controls.ToadLabel labelName;
        private System.Windows.Forms.Panel panelSchemaName;
        private Quest.Toad.Controls.ToadLabel labelSchema;
        private TrlListComboBox trlcbSchema;
        private System.Windows.Forms.Panel panelOwnerName;
        private Quest.Toad.Controls.ToadLabel labelType;
        private TrlListComboBox trlcbType;
        private System.Windows.Forms.Panel plComment;
        private Quest.Toad.Controls.ToadLabel lbComment;
        private DevExpress.XtraEditors.TextEdit txtComment;
        private System.Windows.Forms.Panel panel1;
        private Quest.Toad.Controls.ToadLabel lbTemporary;
        private TrlListComboBox listTemporary;
    }
}
