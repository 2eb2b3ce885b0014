/*
 * Settings page that shows the space-exceptions settings from DB2Settings.Instance in a property
 * grid sorted by category, with a help topic for the page and no super-tips.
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
    class SpaceExceptionsConfigControlLUW : ConfigControl
    {
        public SpaceExceptionsConfigControlLUW()
        {
            this.InitializeComponent();
            // Has to come after InitializeComponent, which resets this control's help file and
            // topic to empty.
            this.helpTopicProvider.SetHelpFile(this, "Toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "61");
            SpaceExceptionsSettingsLUW sett = DB2Settings.Instance.LUWSettings.SpaceExceptionsSettings;
            this.gridExceptionSettings.SelectedObject = sett;
        }

        public override void SaveConfig()
        {
            SpaceExceptionsSettingsLUW sett = DB2Settings.Instance.LUWSettings.SpaceExceptionsSettings;
        }

        private LivePropertyGrid gridExceptionSettings;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpaceExceptionsConfigControlLUW));
            this.gridExceptionSettings = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.SuspendLayout();
            // 
            // gridExceptionSettings
            // 
            resources.ApplyResources(this.gridExceptionSettings, "gridExceptionSettings");
            this.helpTopicProvider.SetHelpFile(this.gridExceptionSettings, "");
            this.helpTopicProvider.SetHelpTopic(this.gridExceptionSettings, "");
            this.gridExceptionSettings.Name = "gridExceptionSettings";
            this.gridExceptionSettings.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.toolTip.SetSuperTip(this.gridExceptionSettings, null);
            // 
            // SpaceExceptionsConfigControlLUW
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.gridExceptionSettings);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SpaceExceptionsConfigControlLUW";
            this.toolTip.SetSuperTip(this, null);
            this.ResumeLayout(false);

        }
    }
}
