using System.Windows.Forms;
using ActiproSoftware.UIStudio.Dock;
using DevExpress.XtraTab;
using NJFLib.Controls;
using Quest.Toad.Gui;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Automation
{
	public partial class AutomationForm
	{
		private HelpTopicProvider helpTopicProvider;

		/// <summary>
		/// The form's layout: the toolbox on the left, the designer in the middle, the properties
		/// (entry control, activity, logging tabs) on the right.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.helpTopicProvider = new HelpTopicProvider();
			this.dockManager1 = new DockManager(this.components);
			this.openFileDialog = new OpenFileDialog();
			this.saveFileDialog = new SaveFileDialog();
			this.toolWindowContainer1 = new ToolWindowContainer();
			this.toolWindowContainer2 = new ToolWindowContainer();
			this.toolboxWindow = new ToolWindow();
			this.propertiesWindow = new ToolWindow();
			this.autoHideContainer1 = new AutoHideContainer();
			this.autoHideContainer2 = new AutoHideContainer();
			this.autoHideContainer3 = new AutoHideContainer();
			this.autoHideContainer4 = new AutoHideContainer();
			this.autoHideTabStripPanel1 = new AutoHideTabStripPanel();
			this.autoHideTabStripPanel2 = new AutoHideTabStripPanel();
			this.autoHideTabStripPanel3 = new AutoHideTabStripPanel();
			this.autoHideTabStripPanel4 = new AutoHideTabStripPanel();
			this.panel1 = new Panel();
			this.panel3 = new Panel();
			this.panel4 = new Panel();
			this.collapsibleSplitter1 = new CollapsibleSplitter();
			this.collapsibleSplitter2 = new CollapsibleSplitter();
			this.pnlDescription = new DevExpress.XtraEditors.PanelControl();
			this.propertyDescriptionControl1 = new DevExpress.XtraVerticalGrid.PropertyDescriptionControl();
			this.designerPropertyGrid = new ToadPropertyGrid();
			this.tabControl1 = new XtraTabControl();
			this.tabProperties = new XtraTabPage();
			this.tabActivity = new XtraTabPage();
			this.tabLogging = new XtraTabPage();
			this.uiDesigner = new Designer();
			this.SuspendLayout();

			this.openFileDialog.Filter = "Automation Scripts (*.tas)|*.tas";
			this.saveFileDialog.Filter = "Automation Scripts (*.tas)|*.tas";
			this.saveFileDialog.DefaultExt = "tas";

			this.toolboxWindow.Text = "Toolbox";
			this.toolboxWindow.Dock = DockStyle.Fill;
			this.toolWindowContainer1.Controls.Add(this.toolboxWindow);
			this.toolWindowContainer1.Dock = DockStyle.Left;
			this.toolWindowContainer1.Width = 200;

			// The property grid of the selected activity, with the description of the property
			// below it, in the properties tool window (beside the container Load hides).
			this.designerPropertyGrid.Dock = DockStyle.Fill;
			this.propertyDescriptionControl1.Dock = DockStyle.Bottom;
			this.panel4.Dock = DockStyle.Fill;
			this.panel4.Controls.Add(this.designerPropertyGrid);
			this.panel4.Controls.Add(this.propertyDescriptionControl1);
			this.propertiesWindow.Text = "Properties";
			this.propertiesWindow.Dock = DockStyle.Fill;
			this.propertiesWindow.Controls.Add(this.panel4);
			this.panel3.Controls.Add(this.propertiesWindow);
			this.toolWindowContainer2.Dock = DockStyle.Right;
			this.toolWindowContainer2.Width = 320;

			// Below the designer: the selected activity's entry control, its information and the
			// run's log.
			this.tabProperties.Text = "Properties";
			this.tabActivity.Text = "Activity";
			this.tabLogging.Text = "Logging";
			this.tabControl1.TabPages.Add(this.tabProperties);
			this.tabControl1.TabPages.Add(this.tabActivity);
			this.tabControl1.TabPages.Add(this.tabLogging);
			this.tabControl1.Dock = DockStyle.Fill;
			this.pnlDescription.Dock = DockStyle.Bottom;
			this.pnlDescription.Height = 220;
			this.pnlDescription.Controls.Add(this.tabControl1);

			this.uiDesigner.Dock = DockStyle.Fill;
			this.uiDesigner.Name = "uiDesigner";
			this.uiDesigner.PropertyGrid = this.designerPropertyGrid;
			// The design surface is the designer AutomationForm_Load puts into panel1 (this first one
			// serves the property grid until then); the tabs sit under it, between the side panels.
			this.panel1.Dock = DockStyle.Fill;
			this.panel3.Dock = DockStyle.Right;
			this.panel3.Width = 320;
			this.panel3.Controls.Add(this.toolWindowContainer2);
			this.collapsibleSplitter1.Dock = DockStyle.Left;
			this.collapsibleSplitter2.Dock = DockStyle.Right;

			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pnlDescription);
			this.Controls.Add(this.collapsibleSplitter2);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.collapsibleSplitter1);
			this.Controls.Add(this.toolWindowContainer1);
			this.ClientSize = new System.Drawing.Size(1000, 650);
			this.Text = "Automation";
			this.Load += new System.EventHandler(this.AutomationForm_Load);
			this.ResumeLayout(false);
		}
	}
}
