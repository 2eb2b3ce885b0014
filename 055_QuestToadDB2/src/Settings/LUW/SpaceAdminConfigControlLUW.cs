/*
 * Settings page that shows the space-administration settings from DB2Settings.Instance in a
 * property grid sorted by category, with a help topic for the whole page.
 */
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;

using Quest.Toad.Controls;
using Quest.Toad.DB2.Settings;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;


namespace Quest.Toad.DB2.Settings.LUW
{
    class SpaceAdminConfigControlLUW : ConfigControl 
    {
        public SpaceAdminConfigControlLUW()
        {
            this.InitializeComponent();
            // Must come after InitializeComponent, which clears the help file and topic on this
            // control.
            this.helpTopicProvider.SetHelpFile(this, "Toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "62");
            SpaceAdminSettingsLUW sett = DB2Settings.Instance.LUWSettings.SpaceAdminSettings;
            this.livePropertyGrid1.SelectedObject = sett;
        }

        public override void SaveConfig()
        {
            SpaceAdminSettingsLUW sett = DB2Settings.Instance.LUWSettings.SpaceAdminSettings;
        }

        private LivePropertyGrid livePropertyGrid1;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpaceAdminConfigControlLUW));
            this.livePropertyGrid1 = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.SuspendLayout();
            // 
            // livePropertyGrid1
            // 
            resources.ApplyResources(this.livePropertyGrid1, "livePropertyGrid1");
            this.helpTopicProvider.SetHelpFile(this.livePropertyGrid1, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGrid1, "");
            this.livePropertyGrid1.Name = "livePropertyGrid1";
            this.livePropertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            // 
            // SpaceAdminConfigControlLUW
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.livePropertyGrid1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SpaceAdminConfigControlLUW";
            this.ResumeLayout(false);

        }
    }
}
