namespace Quest.Toad.DataReport
{
    partial class DataDesignerPage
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataDesignerPage));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btOpenSQL = new System.Windows.Forms.ToolStripButton();
            this.btExecute = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btAddPage = new System.Windows.Forms.ToolStripButton();
            this.btDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btDefineRelation = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.helpTopicProvider.SetHelpFile(this.toolStrip1, "");
            this.helpTopicProvider.SetHelpTopic(this.toolStrip1, "");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btOpenSQL,
            this.btExecute,
            this.toolStripSeparator1,
            this.btAddPage,
            this.btDelete,
            this.toolStripSeparator2,
            this.btDefineRelation});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btOpenSQL
            // 
            this.btOpenSQL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btOpenSQL, "btOpenSQL");
            this.btOpenSQL.Name = "btOpenSQL";
            this.btOpenSQL.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // btExecute
            // 
            this.btExecute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btExecute, "btExecute");
            this.btExecute.Name = "btExecute";
            this.btExecute.Click += new System.EventHandler(this.btExecute_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // btAddPage
            // 
            this.btAddPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btAddPage, "btAddPage");
            this.btAddPage.Name = "btAddPage";
            this.btAddPage.Click += new System.EventHandler(this.btAddPage_Click);
            // 
            // btDelete
            // 
            this.btDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btDelete, "btDelete");
            this.btDelete.Name = "btDelete";
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btDefineRelation
            // 
            this.btDefineRelation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btDefineRelation, "btDefineRelation");
            this.btDefineRelation.Name = "btDefineRelation";
            this.btDefineRelation.Click += new System.EventHandler(this.btDefineRelation_Click);
            // 
            // DataDesignerPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DataDesignerPage";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btOpenSQL;
        private System.Windows.Forms.ToolStripButton btExecute;
        private System.Windows.Forms.ToolStripButton btAddPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btDefineRelation;
    }
}
