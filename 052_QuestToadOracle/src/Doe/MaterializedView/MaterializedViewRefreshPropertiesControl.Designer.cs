#region Namespaces

using Quest.Toad.Controls;

#endregion

namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    public sealed class MaterializedViewRefreshPropertiesControl : BaseUserControl
    {
        private MaterializedViewRefreshProperties _refreshProps;
        private System.ComponentModel.IContainer components;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid refreshPropertiesGrid;

        public MaterializedViewRefreshPropertiesControl()
        {
            InitializeComponent();
        }

        public void ActivateControl(MaterializedViewRefreshProperties refreshProps)
        {
            refreshPropertiesGrid.SelectedObject = _refreshProps = refreshProps;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterializedViewRefreshPropertiesControl));
            this.refreshPropertiesGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.SuspendLayout();

            resources.ApplyResources(this.refreshPropertiesGrid, "refreshPropertiesGrid");
            this.helpTopicProvider.SetHelpFile(this.refreshPropertiesGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.refreshPropertiesGrid, "");
            this.refreshPropertiesGrid.Name = "refreshPropertiesGrid";
            this.refreshPropertiesGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.refreshPropertiesGrid.ToolbarVisible = false;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.refreshPropertiesGrid);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "MaterializedViewRefreshPropertiesControl";
            this.ResumeLayout(false);
        }
    }
}
