/*
 * Edits a schema path string as an ordered list of rows. The PropertyValue setter splits the
 * string into one tree-list row per schema, the buttons add, remove and swap rows, and the getter
 * joins the rows back together with ", ". Each row is edited through a combo box whose items are
 * the schema names from the connection's schema list, reloaded whenever that list raises Updated.
 * Until SaveChanges is called, the getter returns the string it was given, so a caller must call
 * SaveChanges before reading PropertyValue to get the edited path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.PackageZOS
{
	public sealed class PathPropertyControl : BaseUserImageListControl, IPropertyEditor
	{
		private System.ComponentModel.IContainer components = null;
		private Toad.TreeList.ToadTreeList pathSchemaList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn PathSchema;
		private DevExpress.XtraEditors.SimpleButton btnListMoveUp;
		private DevExpress.XtraEditors.SimpleButton btnListMoveDown;
		private DevExpress.XtraEditors.SimpleButton btnListAdd;
		private DevExpress.XtraEditors.SimpleButton btnListRemove;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cbxPathSchema;

		/// <summary>
		/// Set only by SaveChanges and never cleared; it decides whether PropertyValue reports the
		/// edited rows or strOrigPath.
		/// </summary>
		private bool bSaved;
		/// <summary>
		/// The string last given to the PropertyValue setter, or null if that value was not a
		/// string.
		/// </summary>
		private string strOrigPath;
		private Connection connection;
		private BaseSqlTrl m_schemaListTrl;

		public PathPropertyControl()
		{
			InitializeComponent();

			Connection = Global.CurrentConnection;
		}

		#region IPropertyEditor Members

		object IPropertyEditor.Instance
		{
			set { }
		}

		public object PropertyValue
		{
			get
			{
				string path;
				// Rows that are null or only whitespace are skipped, so the result has no empty
				// entries between commas.
				if (!bSaved)
					path = strOrigPath;
				else
				{
					path = string.Empty;
					foreach (TreeListNode node in pathSchemaList.Nodes)
						if (node[0] != null)
						{
							string item;
							if ((item = node[0].ToString().Trim()) != string.Empty)
							{
								if (!string.IsNullOrEmpty(path))
									path += ", ";
								path += item;
							}
						}
				}
				return path;
			}
			set
			{
				pathSchemaList.BeginUpdate();
				pathSchemaList.ClearNodes();
				string path;

				// Each pass cuts one item. An unquoted item ends at the next ", ". A quoted item
				// ends after the quote that is followed by ", ", so commas inside quotes stay in
				// the item. For example, "A, B", C yields the rows "A, B" and C. A quoted item
				// with no such closing quote takes the rest of the string.
				if ((strOrigPath = value as string) != null)
					for (path = strOrigPath.Trim(); path != string.Empty; path = path.Trim())
					{
						int i;
						if (path[0] != '"')
							i = path.IndexOf(", ");
						else if ((i = path.IndexOf("\", ")) != -1)
							i++;

						if (i == -1)
							i = path.Length;
						string item = path.Substring(0, i);
						TreeListNode node = pathSchemaList.AppendNode(item, null);
						node[0] = item;

						// Skips the two-character ", " separator. If nothing is left after it, the
						// loop ends.
						i += 2;
						if (i >= path.Length)
							break;
						path = path.Substring(i);
					}

				pathSchemaList.EndUpdate();
				pathSchemaList.Focus();

				// Called directly because the rebuild may leave focus on the same node, and the
				// arrow buttons must still match the new rows.
				pathSchemaList_FocusedNodeChanged(null, null);
			}
		}

		#endregion

		public string Caption
		{
			get { return "Edit Path"; }
		}

		public void SaveChanges()
		{
			bSaved = true;
		}

		[System.ComponentModel.Browsable(false)]
		public Connection Connection
		{
			get { return connection; }
			set
			{
				if (connection != value)
				{
					connection = value;
					if (connection != null)
					{
						// Moves the Updated subscription to the new schema list and fills the
						// combo right away.
						SchemaListTrl = (BaseSqlTrl)connection.SchemaTrl;
						LoadSchemas();
					}
					else
						cbxPathSchema.Items.Clear();
				}
			}
		}

		public BaseSqlTrl SchemaListTrl
		{
			get { return m_schemaListTrl; }
			set
			{
				if (value != m_schemaListTrl)
				{
					if (m_schemaListTrl != null)
						m_schemaListTrl.Updated -= SchemaListUpdated;
					m_schemaListTrl = value;
					if (m_schemaListTrl != null)
						m_schemaListTrl.Updated += SchemaListUpdated;
				}
			}
		}

		private void LoadSchemas()
		{
			if (m_schemaListTrl != null)
			{
				// Background processing is turned off so that GetTrls returns the schemas now.
				// Each returned item is cast to SchemaTrl by the foreach loop.
				if (m_schemaListTrl != null)
					m_schemaListTrl.BackgroundProcessing = false;

				if (SchemaListTrl is ITrlList)
				{
					cbxPathSchema.BeginUpdate();
					cbxPathSchema.Items.Clear();

					foreach (Toad.DB2.Trl.Schema.SchemaTrl t in ((ITrlList)m_schemaListTrl).GetTrls())
						cbxPathSchema.Items.Add(t.Name);
					cbxPathSchema.EndUpdate();
				}
			}
		}

		private void SchemaListUpdated(object sender, EventArgs e)
		{
			LoadSchemas();
		}

		private void pathAddButton_Click(object sender, EventArgs e)
		{
			pathSchemaList.CloseEditor();
			TreeListNode node = pathSchemaList.AppendNode(string.Empty, null);
			// FocusedNodeChanged does not fire when the new node is already focused, so the button
			// states are refreshed by hand.
			if (pathSchemaList.FocusedNode == node)
				pathSchemaList_FocusedNodeChanged(sender, null);
			else
				pathSchemaList.FocusedNode = node;
			pathSchemaList.Focus();
			pathSchemaList.ShowEditor();
		}

		private void pathRemoveButton_Click(object sender, EventArgs e)
		{
			pathSchemaList.EndCurrentEdit();
			TreeListNode node = pathSchemaList.FocusedNode;
			if (node != null)
			{
				if (node.NextVisibleNode != null)
					pathSchemaList.FocusedNode = node.NextVisibleNode;
				else
					pathSchemaList.FocusedNode = node.PrevVisibleNode;

				pathSchemaList.Nodes.Remove(node);
				pathSchemaList_FocusedNodeChanged(null, null);

				pathSchemaList.Focus();
			}
		}

		private void pathSchemaList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			if (pathSchemaList.FocusedNode != null)
			{
				// Up is disabled on the first row and down on the last, which keeps pathMoveIndex
				// within the list.
				btnListMoveUp.Enabled = pathSchemaList.FocusedNode != pathSchemaList.Nodes.FirstNode;
				btnListMoveDown.Enabled = pathSchemaList.FocusedNode != pathSchemaList.Nodes.LastNode;
			}
			else
				btnListMoveUp.Enabled = btnListMoveDown.Enabled = false;
		}

		private void pathMoveUpButton_Click(object sender, EventArgs e)
		{
			TreeListNode selectedNode = pathSchemaList.FocusedNode;
			if (selectedNode != null)
			{
				// To move a row up, the row above it and the focused row are swapped.
				int moveIndex = pathSchemaList.Nodes.IndexOf(pathSchemaList.FocusedNode) - 1;

				if (moveIndex >= 0)
					pathMoveIndex(selectedNode.Id - 1, moveIndex);
			}
		}

		private void pathMoveDownButton_Click(object sender, EventArgs e)
		{
			TreeListNode selectedNode = pathSchemaList.FocusedNode;

			if (selectedNode != null)
			{
				// To move a row down, the focused row and the row below it are swapped. The
				// disabled button on the last row keeps moveIndex + 1 in range.
				int moveIndex = pathSchemaList.Nodes.IndexOf(pathSchemaList.FocusedNode);
				if (moveIndex >= 0)
					pathMoveIndex(selectedNode.Id + 1, moveIndex);
			}
		}

		private void pathMoveIndex(int selectedIndex, int moveIndex)
		{
			this.pathSchemaList.CloseEditor();

			this.pathSchemaList.BeginUpdate();
			// Swaps the rows at moveIndex and moveIndex + 1 by giving each the other's position.
			TreeListNode selectedNode = this.pathSchemaList.Nodes[moveIndex];
			TreeListNode nextNode = this.pathSchemaList.Nodes[moveIndex + 1];
			this.pathSchemaList.SetNodeIndex(selectedNode, moveIndex + 1);
			this.pathSchemaList.SetNodeIndex(nextNode, moveIndex);
			this.pathSchemaList.EndUpdate();

			this.pathSchemaList_FocusedNodeChanged(null, null);
			this.pathSchemaList.Focus();
			this.pathSchemaList.ShowEditor();
		}

		private void PathPropertyControl_Load(object sender, EventArgs e)
		{
			Form form = this.FindForm();
			if (form != null)
				form.Size = new System.Drawing.Size(380, 290);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Clearing the property unsubscribes from Updated, so the schema list no longer
				// holds this control.
				SchemaListTrl = null;
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The PathSchema column uses cbxPathSchema as its editor, so each row is edited with the
		/// schema-name combo.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.DB2.Doe.PackageZOS.PathPropertyControl));
            this.pathSchemaList = new Toad.TreeList.ToadTreeList();
            this.PathSchema = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cbxPathSchema = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnListMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnListMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnListAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnListRemove = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pathSchemaList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxPathSchema)).BeginInit();
            this.SuspendLayout();
            // 
            // pathSchemaList
            // 
            resources.ApplyResources(this.pathSchemaList, "pathSchemaList");
            this.pathSchemaList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.PathSchema});
            this.globalImageListManager.SetGlobalImages(this.pathSchemaList, null);
            this.helpTopicProvider.SetHelpFile(this.pathSchemaList, "");
            this.helpTopicProvider.SetHelpTopic(this.pathSchemaList, "");
            this.pathSchemaList.Name = "pathSchemaList";
            this.pathSchemaList.OptionsBehavior.AllowIncrementalSearch = true;
            this.pathSchemaList.OptionsBehavior.AutoNodeHeight = false;
            this.pathSchemaList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.pathSchemaList.OptionsView.ShowIndicator = false;
            this.pathSchemaList.OptionsView.ShowRoot = false;
            this.pathSchemaList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cbxPathSchema});
            this.pathSchemaList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.pathSchemaList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.pathSchemaList_FocusedNodeChanged);
            // 
            // PathSchema
            // 
            resources.ApplyResources(this.PathSchema, "PathSchema");
            this.PathSchema.ColumnEdit = this.cbxPathSchema;
            this.PathSchema.FieldName = "SchemaName";
            this.PathSchema.Name = "PathSchema";
            // 
            // cbxPathSchema
            // 
            resources.ApplyResources(this.cbxPathSchema, "cbxPathSchema");
            this.cbxPathSchema.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxPathSchema.Buttons"))))});
            this.cbxPathSchema.Name = "cbxPathSchema";
            // 
            // btnListMoveUp
            // 
            resources.ApplyResources(this.btnListMoveUp, "btnListMoveUp");
            this.globalImageListManager.SetGlobalImages(this.btnListMoveUp, new string[] { "ImageList" });
            this.helpTopicProvider.SetHelpFile(this.btnListMoveUp, "");
            this.helpTopicProvider.SetHelpTopic(this.btnListMoveUp, "");
            this.btnListMoveUp.ImageIndex = 25;
            this.btnListMoveUp.Name = "btnListMoveUp";
            this.btnListMoveUp.ToolTipController = this.toolTip;
            this.btnListMoveUp.Click += new System.EventHandler(this.pathMoveUpButton_Click);
            // 
            // btnListMoveDown
            // 
            resources.ApplyResources(this.btnListMoveDown, "btnListMoveDown");
            this.globalImageListManager.SetGlobalImages(this.btnListMoveDown, new string[] { "ImageList" });
            this.helpTopicProvider.SetHelpFile(this.btnListMoveDown, "");
            this.helpTopicProvider.SetHelpTopic(this.btnListMoveDown, "");
            this.btnListMoveDown.ImageIndex = 26;
            this.btnListMoveDown.Name = "btnListMoveDown";
            this.btnListMoveDown.Click += new System.EventHandler(this.pathMoveDownButton_Click);
            // 
            // btnListAdd
            // 
            resources.ApplyResources(this.btnListAdd, "btnListAdd");
            this.globalImageListManager.SetGlobalImages(this.btnListAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnListAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnListAdd, "");
            this.btnListAdd.Name = "btnListAdd";
            this.btnListAdd.Click += new System.EventHandler(this.pathAddButton_Click);
            // 
            // btnListRemove
            // 
            resources.ApplyResources(this.btnListRemove, "btnListRemove");
            this.globalImageListManager.SetGlobalImages(this.btnListRemove, null);
            this.helpTopicProvider.SetHelpFile(this.btnListRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnListRemove, "");
            this.btnListRemove.Name = "btnListRemove";
            this.btnListRemove.Click += new System.EventHandler(this.pathRemoveButton_Click);
            // 
            // PathPropertyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnListRemove);
            this.Controls.Add(this.btnListAdd);
            this.Controls.Add(this.btnListMoveDown);
            this.Controls.Add(this.btnListMoveUp);
            this.Controls.Add(this.pathSchemaList);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PathPropertyControl";
            this.Load += new System.EventHandler(this.PathPropertyControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pathSchemaList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxPathSchema)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
