using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;

namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>
	/// The scheme editor's page for one definition item; Definition reads and writes the page. The page
	/// has a top panel with the basic group and a bottom panel with the bottom group, which the
	/// derived pages fill.
	/// </summary>
	public class SchemeConfigControl : BaseUserControl
	{
		private BaseTrlDefinition definition;

		protected PanelControl topPanel;
		protected PanelControl bottomPanel;
		protected GroupControl basicGroup;
		protected GroupControl bottomGroup;

		public SchemeConfigControl()
		{
			topPanel = new PanelControl { Name = "topPanel", Dock = DockStyle.Top, Height = 120 };
			bottomPanel = new PanelControl { Name = "bottomPanel", Dock = DockStyle.Fill };
			basicGroup = new GroupControl { Name = "basicGroup", Dock = DockStyle.Fill, Text = "Basic" };
			bottomGroup = new GroupControl { Name = "bottomGroup", Dock = DockStyle.Fill };
			topPanel.Controls.Add(basicGroup);
			bottomPanel.Controls.Add(bottomGroup);
			Controls.Add(bottomPanel);
			Controls.Add(topPanel);
		}

		public virtual BaseTrlDefinition Definition
		{
			get { return definition; }
			set { definition = value; }
		}

		/// <summary>The schema a preview of the item runs in (the one the editor was opened on).</summary>
		public string ExampleSchema { get; set; }

		/// <summary>An object of the item's kind a preview runs for (the one the editor was opened on).</summary>
		public Quest.Toad.Trl.ITrl ExampleObjectTrl { get; set; }
	}
}
