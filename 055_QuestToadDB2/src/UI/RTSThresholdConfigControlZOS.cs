/*
 * Configuration page that shows the shared ZOS threshold settings object in a categorized property
 * grid and sets its help topic; edits made in the grid are written straight into that shared
 * object.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Quest.Toad.Settings;
using Quest.Toad.DB2.Settings;

namespace Quest.Toad.DB2.UI
{
	internal class RTSThresholdConfigControlZOS : ConfigControl
	{
		private Quest.Toad.GlobalizedProperties.LivePropertyGrid gridThresholdSettings;

		public RTSThresholdConfigControlZOS()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			helpTopicProvider.SetHelpFile(this, "Toad.chm");
			helpTopicProvider.SetHelpTopic(this, "61");

			RTSThresholdSettingsZOS settings = DB2Settings.Instance.ZOSSettings.RTSThresholdSettingsZOS;
			gridThresholdSettings.SelectedObject = settings;
		}

		/// <summary>
		/// This gets the same instance that the constructor gave to the grid, and the grid has
		/// already written each edit into it.
		/// </summary>
		public override void SaveConfig()
		{
			RTSThresholdSettingsZOS settings = DB2Settings.Instance.ZOSSettings.RTSThresholdSettingsZOS;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTSThresholdConfigControlZOS));
			this.gridThresholdSettings = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.SuspendLayout();
			// 
			// gridThresholdSettings
			// 
			resources.ApplyResources(this.gridThresholdSettings, "gridThresholdSettings");
			this.helpTopicProvider.SetHelpFile(this.gridThresholdSettings, "");
			this.helpTopicProvider.SetHelpTopic(this.gridThresholdSettings, "");
			this.gridThresholdSettings.Name = "gridThresholdSettings";
			this.gridThresholdSettings.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.toolTip.SetSuperTip(this.gridThresholdSettings, null);
			// 
			// RTSThresholdConfigControlZOS
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.gridThresholdSettings);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "RTSThresholdConfigControlZOS";
			this.toolTip.SetSuperTip(this, null);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
