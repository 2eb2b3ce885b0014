using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe
{
    partial class DatabasePartitionsControl
    {
       private DevExpress.XtraEditors.CheckedListBoxControl ListBoxControl;
       private System.Windows.Forms.Label lblDatabasePartitions;
        [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DatabasePartitionsControl));
      this.ListBoxControl = new DevExpress.XtraEditors.CheckedListBoxControl();
      this.lblDatabasePartitions = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.ListBoxControl)).BeginInit();
      this.SuspendLayout();
      // 
      // ListBoxControl
      // 
      resourceManager.ApplyResources(this.ListBoxControl, "ListBoxControl");
      
      this.helpTopicProvider.SetHelpFile(this.ListBoxControl, "");
      
      this.helpTopicProvider.SetHelpTopic(this.ListBoxControl, "");
      this.ListBoxControl.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Partition0", System.Windows.Forms.CheckState.Checked)});
      this.ListBoxControl.Name = "ListBoxControl";
      // 
      // lblDatabasePartitions
      // 
      
      resourceManager.ApplyResources(this.lblDatabasePartitions, "lblDatabasePartitions");
      
      this.helpTopicProvider.SetHelpFile(this.lblDatabasePartitions, "");
      
      this.helpTopicProvider.SetHelpTopic(this.lblDatabasePartitions, "");
      
      this.lblDatabasePartitions.Name = "lblDatabasePartitions";
      // 
      // DatabasePartitionsControl
      // 
      this.Controls.Add(this.ListBoxControl);
      this.Controls.Add(this.lblDatabasePartitions);
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "DatabasePartitionsControl";
      resourceManager.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.ListBoxControl)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    }
}
