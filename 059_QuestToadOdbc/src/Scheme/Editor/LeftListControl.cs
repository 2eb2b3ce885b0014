/*
 * Builds the left pane of the scheme editor: a tree list filling the pane under a toolbar, plus
 * bar items and combo editors exposed as properties for the owner to place and handle. The toolbar
 * buttons only forward clicks to the matching bar button items, so the command logic stays on
 * those items.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Quest.Toad.Controls;
using Quest.Toad.TreeList;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.Editor
{
	/// <summary>
	/// The left side of the scheme editor: the tree of object lists and their tabs, the commands that add
	/// and remove them, and the database and object picked for previews.
	/// </summary>
	public sealed class LeftListControl : BaseUserControl
	{
		private readonly ToolStrip toolStrip;

		public LeftListControl()
		{
			TreeList = new ToadTreeList { Dock = DockStyle.Fill, Name = "treeList", HideSelection = false, AllowDrop = true };
			RepositoryDatabase = new RepositoryItemComboBox { Name = "repositoryDatabase" };
			RepositoryObject = new RepositoryItemComboBox { Name = "repositoryObject" };
			SchemaItem = new BarEditItem { Name = "schemaItem", Caption = Global.GetString("Database"), Edit = RepositoryDatabase };
			ObjectItem = new BarEditItem { Name = "objectItem", Caption = Global.GetString("Object"), Edit = RepositoryObject };
			AddTypeItem = new BarButtonItem { Name = "addTypeItem", Caption = Global.GetString("Add Type") };
			RemoveTypeItem = new BarButtonItem { Name = "removeTypeItem", Caption = Global.GetString("Remove Type") };
			AddTabItem = new BarButtonItem { Name = "addTabItem", Caption = Global.GetString("Add Tab") };
			RemoveTabItem = new BarButtonItem { Name = "removeTabItem", Caption = Global.GetString("Remove Tab") };

			toolStrip = new ToolStrip { Dock = DockStyle.Top };
			// Each button copies its command's caption once here, so later caption changes are not
			// shown. A click does nothing while the command is disabled.
			foreach (BarButtonItem item in new[] { AddTypeItem, RemoveTypeItem, AddTabItem, RemoveTabItem })
			{
				// A fresh local on each iteration gives each click handler its own command.
				BarButtonItem command = item;
				ToolStripButton button = new ToolStripButton(command.Caption);
				button.Click += (sender, e) => { if (command.Enabled) command.PerformClick(); };
				toolStrip.Items.Add(button);
			}
			// Docking is laid out starting from the last added control, so the toolbar takes the
			// top first and the tree fills what remains. Adding them in the other order would put
			// the tree under the toolbar.
			Controls.Add(TreeList);
			Controls.Add(toolStrip);
		}

		public ToadTreeList TreeList { get; private set; }
		public BarEditItem SchemaItem { get; private set; }
		public BarEditItem ObjectItem { get; private set; }
		public BarButtonItem AddTypeItem { get; private set; }
		public BarButtonItem RemoveTypeItem { get; private set; }
		public BarButtonItem AddTabItem { get; private set; }
		public BarButtonItem RemoveTabItem { get; private set; }
		public RepositoryItemComboBox RepositoryDatabase { get; private set; }
		public RepositoryItemComboBox RepositoryObject { get; private set; }
	}
}
