namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    public partial class MaterializedViewRefreshForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterializedViewRefreshForm));
            this.doePageParameters = new Quest.Toad.Doe.Base.DoePageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblNote = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.parametersPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePageParameters.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doePageParameters
            // 
            this.doePageParameters.Controls.Add(this.panel1);
            this.doePageParameters.Controls.Add(this.panelControl2);
            this.doePageParameters.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageParameters, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageParameters, "");
            this.doePageParameters.ImageIndex = 44;
            resources.ApplyResources(this.doePageParameters, "doePageParameters");
            this.doePageParameters.Name = "doePageParameters";
            this.doePageParameters.ShowLabel = false;
            this.doePageParameters.ShowPage = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblNote);
            this.panel1.Controls.Add(this.lblMsg);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            this.panel1.TabStop = true;
            // 
            // lblNote
            // 
            resources.ApplyResources(this.lblNote, "lblNote");
            this.lblNote.ForeColor = System.Drawing.Color.Maroon;
            this.helpTopicProvider.SetHelpFile(this.lblNote, "");
            this.helpTopicProvider.SetHelpTopic(this.lblNote, "");
            this.lblNote.Name = "lblNote";
            this.lblNote.TabStop = true;
            // 
            // lblMsg
            // 
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.helpTopicProvider.SetHelpFile(this.lblMsg, "");
            this.helpTopicProvider.SetHelpTopic(this.lblMsg, "");
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.TabStop = true;
            // 
            // panelControl2
            // 
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Controls.Add(this.parametersPropertyGrid);
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.TabStop = true;
            // 
            // parametersPropertyGrid
            // 
            resources.ApplyResources(this.parametersPropertyGrid, "parametersPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.parametersPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.parametersPropertyGrid, "");
            this.parametersPropertyGrid.Name = "parametersPropertyGrid";
            this.parametersPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.parametersPropertyGrid.ToolbarVisible = false;
            // 
            // MaterializedViewRefreshForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageParameters);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "MaterializedViewRefreshForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageParameters});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doePageParameters, 0);
            this.doePageParameters.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        private Quest.Toad.Doe.Base.DoePageControl doePageParameters;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid parametersPropertyGrid;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label lblNote;
    }
}
