using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quest.Toad.Grid;
using Quest.Toad.Editor;

namespace Quest.Toad.DB2.Dov
{
	/// <summary>
	/// Summary description for TableTriggerViewControl.
	/// </summary>
	partial class TableTriggerViewControl
	{
		#region Component Designer generated code
		/// <summary>
		/// Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableTriggerViewControl));
            this.editorControl = new EditorControl();
            this.collapsibleSplitter = new NJFLib.Controls.CollapsibleSplitter();
            this.grid = new Quest.Toad.Grid.ToadGridControl();
            this.SuspendLayout();
            // 
            // editorControl
            // 
            this.editorControl.AllowBreakpoints = false;
            this.editorControl.AllowDrop = true;
            resources.ApplyResources(this.editorControl, "editorControl");
            this.editorControl.EditorForm = null;
            this.editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.editorControl, "");
            this.editorControl.Name = "editorControl";
            this.editorControl.ReadOnly = true;
            this.toolTip.SetSuperTip(this.editorControl, null);
            // 
            // collapsibleSplitter
            // 
            this.collapsibleSplitter.AnimationDelay = 20;
            this.collapsibleSplitter.AnimationStep = 20;
            this.collapsibleSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter.ControlToHide = this.editorControl;
            resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
            this.collapsibleSplitter.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
            this.collapsibleSplitter.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter.Name = "collapsibleSplitter";
            this.toolTip.SetSuperTip(this.collapsibleSplitter, null);
            this.collapsibleSplitter.TabStop = false;
            this.collapsibleSplitter.UseAnimations = false;
            this.collapsibleSplitter.VisualStyle = NJFLib.Controls.VisualStyles.Mozilla;
            // 
            // grid
            // 
            this.grid.AllowCardView = false;
            this.grid.AllowCompare = false;
            this.grid.AllowDeleteRow = true;
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.Override;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.Override;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.No;
            this.grid.AllowInsertRow = true;
            this.grid.AllowOpenAsChart = false;
            this.grid.AllowOpenInPivotGrid = false;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowOpenInTableBrowser = true;
            this.grid.AllowPreview = false;
            this.grid.AllowSaveToXSD = false;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.Override;
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Override;
            this.grid.AutoPopulateColumns = true;
            this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.grid.ColumnAutoWidth = true;
            this.grid.ColumnHints = false;
            this.grid.CommitButtonBatchPanel = Quest.Toad.Grid.SettingOverride.No;
            this.grid.Connection = null;
            this.grid.DataSource = null;
            this.grid.DisposeOldSource = false;
            resources.ApplyResources(this.grid, "grid");
            this.grid.Editable = false;
            this.grid.ForceReadAll = false;
            this.grid.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Name = "grid";
            this.grid.ShowBatchPanel = Quest.Toad.Grid.SettingOverride.No;
            this.grid.ShowContextMenu = true;
            this.grid.ShowLineNumbers = false;
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.No;
            this.grid.ShowNavigatorPanelEditButtons = true;
            this.grid.ShowNotNullIndicator = false;
            this.grid.ShowPreview = false;
            this.grid.ShowRowState = false;
            this.toolTip.SetSuperTip(this.grid, null);
            this.grid.UseEmbeddedNavigator = false;
            // 
            // TableTriggerViewControl
            // 
            this.Controls.Add(this.grid);
            this.Controls.Add(this.collapsibleSplitter);
            this.Controls.Add(this.editorControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableTriggerViewControl";
            resources.ApplyResources(this, "$this");
            this.toolTip.SetSuperTip(this, null);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
