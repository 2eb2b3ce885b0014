/*
 * Edits a package path as an ordered list of collection names, working as a property editor. The
 * PropertyValue setter splits the incoming comma-separated string into tree nodes. The buttons
 * then add, remove and reorder those nodes, and each cell is edited through a combo box filled
 * from the connection's collection list. The getter joins the non-blank node texts back with ", ",
 * but only after SaveChanges has run; before that it returns the string last passed to the setter.
 * Setting Connection builds the collection list, subscribes to its Updated event and fills the
 * combo.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Quest.Toad.TreeList;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraEditors;
using Quest.Toad.DB2.Trl.Collection;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public sealed class PackagePathPropertyControl : Quest.Toad.Controls.BaseUserImageListControl, Quest.Toad.GlobalizedProperties.IPropertyEditor
	{
		#region Persistence Setup
		/// <summary>
		/// Set only by SaveChanges. Until then the getter hands back strOrigPath untouched, so
		/// closing the editor without saving leaves the value as it was.
		/// </summary>
		private bool bSaved = false;
		private string strOrigPath;

		/// <summary>
		/// The setter discards the value; the control works only through PropertyValue.
		/// </summary>
		object Quest.Toad.GlobalizedProperties.IPropertyEditor.Instance { set { } }
		
		public object PropertyValue
		{
			get
			{
				string sPath;

				//If the user cancelled, then just return the orginal value passed in.
				//This saves us from potentially trashing the value.
				if (!bSaved)
				{
					sPath = this.strOrigPath;
				}
				else
				{
					string tmpName;
					//Accumulate in a string buffer the path spec.

					sPath = string.Empty;

					foreach (TreeListNode dbCollectionNode in pathCollectionList.Nodes)
					{
						// Null cells and cells that trim to empty are skipped, so no ", ," pair
						// appears. For example, nodes "A", "", "B" give "A, B".
						if(dbCollectionNode[0] != null)
						{
							tmpName = dbCollectionNode[0].ToString().Trim().ToString();
							if(tmpName != string.Empty)
							{
								if (!string.IsNullOrEmpty(sPath))
								{
									sPath += ", ";
								}
								sPath += tmpName;
							}
						}
					}
				}			
				return sPath;
			}
			set
			{
				string strPath;
				string pathCollect;
				int i;

				//Load the database/collection items into tree
				pathCollectionList.BeginUpdate();
				pathCollectionList.ClearNodes();

				strOrigPath = value as string;	//save in private just in case user's cancel!

				//Convert and add the objects.
				if((strPath = strOrigPath)!= null)
				{
					// Each pass cuts one entry off the front of the string. For `"A, B", C` the
					// leading quote makes the search find the quote-comma-space at 5; i becomes 6,
					// the node gets `"A, B"`, i becomes 8 and the rest is "C". On the next pass no
					// ", " is found, so i is 1, "C" is added, and i + 2 = 3 reaches the length and
					// ends the loop.
					for(strPath = strPath.Trim(); strPath != string.Empty; strPath = strPath.Trim())
					{
						//If this is the first character is a quote, skip past the first quote when 
						//searching for the next "delimiter", a quote followed by a single space and a comma.
						if(strPath[0]!='\"') 
						{
							i = strPath.IndexOf(", ");
						}
						else if((i = strPath.IndexOf("\", "))!=-1)
						{
							// Moves i past the closing quote so the quote stays inside the entry.
							i++;
						}
						//If we didn't find what we were looking for (comma), then the path spec
						//is the remaining string.
						if(i==-1)
						{
							i=strPath.Length;
						}

						pathCollect = strPath.Substring(0, i);

						TreeListNode pathNode = pathCollectionList.AppendNode(pathCollect, null);
						pathNode[0]=pathCollect;
						
						//Advance the string past the delimiter and loop again.
						i += 2;
						if(i >= strPath.Length)
						{
							break;
						}
						strPath = strPath.Substring(i);
					}
				}
				pathCollectionList.EndUpdate();
				pathCollectionList.Focus();
				// Refreshes the move-button state for the reloaded list.
				pathCollectionList_FocusedNodeChanged(null, null);
			}
		}

		public string Caption
		{
			get { return "Edit Package Path"; }
		}

		public void SaveChanges()
		{
			bSaved = true;
		}
		#endregion

		#region COLLECTION Catalog Methods
		
		private Quest.Toad.Db.Connection	connection;

		[System.ComponentModel.Browsable(false)]
		public Quest.Toad.Db.Connection Connection
		{
			get { return connection; }
			set
			{
				if (connection != value)
				{
					connection = value;
					if (connection != null)
					{
						// The type path plus "COLLECTION" selects the collection list for this
						// connection. Assigning through the property also hooks Updated, so later
						// refreshes reload the combo.
						this.CollectionListTrl = new Quest.Toad.DB2.Trl.Collection.CollectionListTrl(connection.TypeTrlPath + "COLLECTION", connection);

						LoadCollections();
					}
					else
					{
						// With no connection there is nothing to offer, so the combo is emptied.
						this.cbxPathCollection.Items.Clear();
					}
				}
			}
		}

		private Quest.Toad.Trl.BaseSqlTrl m_collectionListTrl = null; // COLLECTION list of collection
		/// <summary>
		/// The old list's handler is removed before the new one is attached, so a replaced list no
		/// longer calls back into this control. Dispose sets this to null for the same reason.
		/// </summary>
		public Quest.Toad.Trl.BaseSqlTrl CollectionListTrl
		{
			get { return m_collectionListTrl; }
			set
			{
				if (value != m_collectionListTrl)
				{
					if (m_collectionListTrl != null)
						m_collectionListTrl.Updated -= new EventHandler(CollectionListUpdated);
					m_collectionListTrl = value;
					if (m_collectionListTrl != null)
						m_collectionListTrl.Updated += new EventHandler(CollectionListUpdated);
				}
			}
		}

		/// <summary>
		/// Turns off background processing before reading the list, then refills the combo with
		/// each collection's Name. It runs on every Updated event.
		/// </summary>
		private void LoadCollections()
		{
			if (this.m_collectionListTrl != null)
			{
				if (this.m_collectionListTrl != null)
				{
					((Quest.Toad.Trl.ITrlUpdate)this.m_collectionListTrl).BackgroundProcessing = false;
				}
				if (CollectionListTrl is Quest.Toad.Trl.ITrlList)
				{
					cbxPathCollection.BeginUpdate();
					this.cbxPathCollection.Items.Clear();

					foreach (Quest.Toad.DB2.Trl.Collection.CollectionTrl cl in ((Quest.Toad.Trl.ITrlList)m_collectionListTrl).GetTrls())
					{
						this.cbxPathCollection.Items.Add(cl.Name);
					}
					cbxPathCollection.EndUpdate();
				}
			}
		}

		private void CollectionListUpdated(object sender, System.EventArgs e)
		{
			LoadCollections();
		}
		#endregion



		public PackagePathPropertyControl()
		{
			InitializeComponent();
			// Assigning the global current connection immediately loads the collection names.
			this.Connection = Quest.Toad.Util.Global.CurrentConnection;
		}


		/// <summary>
		/// CloseEditor commits any pending cell edit before the empty node is appended. If the new
		/// node is already focused, no focus change will fire, so the button-state handler is
		/// called directly. The editor is then opened on the new row.
		/// </summary>
		private void pathAddButton_Click(object sender, System.EventArgs e)
		{
			pathCollectionList.CloseEditor();

			TreeListNode pathNode = pathCollectionList.AppendNode(string.Empty, null);
			if(pathCollectionList.FocusedNode == pathNode)
			{
				pathCollectionList_FocusedNodeChanged(sender, null);
			}
			else
			{
				pathCollectionList.FocusedNode = pathNode;
			}
			pathCollectionList.Focus();
			pathCollectionList.ShowEditor();
		}

		/// <summary>
		/// Focus moves to the next node, or else the previous one, before removal, so the selection
		/// lands on a neighbour rather than nothing.
		/// </summary>
		private void pathRemoveButton_Click(object sender, System.EventArgs e)
		{
			pathCollectionList.EndCurrentEdit();
			TreeListNode removeNode = pathCollectionList.FocusedNode;
			if(removeNode!=null)
			{
				if(removeNode.NextVisibleNode != null)
				{
					pathCollectionList.FocusedNode = removeNode.NextVisibleNode;
				}
				else
				{
					pathCollectionList.FocusedNode = removeNode.PrevVisibleNode;
				}

				pathCollectionList.Nodes.Remove(removeNode);
				pathCollectionList_FocusedNodeChanged(null, null);
				pathCollectionList.Focus();
			}
		}

		/// <summary>
		/// Up is disabled on the first node and Down on the last; both are disabled when nothing is
		/// focused.
		/// </summary>
		private void pathCollectionList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			if(pathCollectionList.FocusedNode != null)
			{

				btnListMoveUp.Enabled = (pathCollectionList.FocusedNode != pathCollectionList.Nodes.FirstNode);
				btnListMoveDown.Enabled = (pathCollectionList.FocusedNode != pathCollectionList.Nodes.LastNode);
			}
			else
			{
				btnListMoveUp.Enabled = btnListMoveDown.Enabled = false; 
			}
		}

		private void pathMoveUpButton_Click(object sender, System.EventArgs e)
		{
			TreeListNode selectedNode = pathCollectionList.FocusedNode;
			if(selectedNode!=null)
			{
				// moveIndex is the position of the node above. Swapping the pair at moveIndex and
				// moveIndex + 1 raises the focused node; for example, focus at 2 swaps nodes 1 and
				// 2.
				int moveIndex = pathCollectionList.Nodes.IndexOf(pathCollectionList.FocusedNode) - 1;
				if(moveIndex >= 0)
				{
					pathMoveIndex(selectedNode.Id - 1, moveIndex);
				}
			}
		}

		private void pathMoveDownButton_Click(object sender, System.EventArgs e)
		{
			TreeListNode selectedNode = pathCollectionList.FocusedNode;
			if(selectedNode!=null)
			{
				// Here moveIndex is the focused node's own position, so focus at 2 swaps nodes 2
				// and 3. The swap needs a node at moveIndex + 1, and the button state keeps Down
				// disabled on the last node.
				int moveIndex = pathCollectionList.Nodes.IndexOf(pathCollectionList.FocusedNode);
				if(moveIndex >= 0)
				{
					pathMoveIndex(selectedNode.Id + 1, moveIndex);
				}
			}
		}

		/// <summary>
		/// Exchanges the nodes at moveIndex and moveIndex + 1 inside one BeginUpdate/EndUpdate
		/// pair, then refreshes the button state and reopens the editor.
		/// </summary>
		private void pathMoveIndex(int selectedIndex, int moveIndex)
		{
			pathCollectionList.CloseEditor();

			pathCollectionList.BeginUpdate();
			TreeListNode fromNode = pathCollectionList.Nodes[moveIndex];
			TreeListNode toNode = pathCollectionList.Nodes[moveIndex + 1];
			pathCollectionList.SetNodeIndex(fromNode, moveIndex + 1);
			pathCollectionList.SetNodeIndex(toNode, moveIndex);
			pathCollectionList.EndUpdate();
			
			pathCollectionList_FocusedNodeChanged(null, null);

			pathCollectionList.Focus();
			pathCollectionList.ShowEditor();
		}

		private void PackagePathPropertyControl_Load(object sender, System.EventArgs e)
		{
			Form myForm = this.FindForm();
			if(myForm != null)
			{
				// Fixes the hosting form at 380 by 290.
				myForm.Size = new System.Drawing.Size(380, 290);
			}
		}

		private void cbxPathCollection_SelectedIndexChanged(object sender, EventArgs e)
		{
			//Callback for COLLECTION select
			ComboBoxEdit edit = sender as ComboBoxEdit;
			if ((null != edit) && (edit.SelectedIndex > -1))
			{
				// A picked name is quoted when the connection's scheme says SQL needs it. This
				// pairs with the setter, which keeps a quoted entry whole even if it contains ",
				// ".
				Quest.Toad.Trl.ITrlScheme scheme = this.Connection.Scheme as Quest.Toad.Trl.ITrlScheme;
				if (scheme.NeedsQuoteInSql(this.Connection, edit.Text))
				{
					edit.Text = scheme.Quote(this.Connection, edit.Text, true);
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Free the CollectionListTrl
				CollectionListTrl = null;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraTreeList.Columns.TreeListColumn PathCollection;
		private Quest.Toad.TreeList.ToadTreeList pathCollectionList;
		private DevExpress.XtraEditors.SimpleButton btnListMoveUp;
		private DevExpress.XtraEditors.SimpleButton btnListMoveDown;
		private DevExpress.XtraEditors.SimpleButton btnListAdd;
		private DevExpress.XtraEditors.SimpleButton btnListRemove;
		/// <summary>
		/// The column editor for PathCollection; its items are the collection names filled by
		/// LoadCollections.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cbxPathCollection;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackagePathPropertyControl));
            this.pathCollectionList = new Quest.Toad.TreeList.ToadTreeList();
            this.PathCollection = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cbxPathCollection = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnListMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnListMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnListAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnListRemove = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pathCollectionList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxPathCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // pathCollectionList
            // 
            resources.ApplyResources(this.pathCollectionList, "pathCollectionList");
            this.pathCollectionList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.PathCollection});
            this.globalImageListManager.SetGlobalImages(this.pathCollectionList, null);
            this.helpTopicProvider.SetHelpFile(this.pathCollectionList, "");
            this.helpTopicProvider.SetHelpTopic(this.pathCollectionList, "");
            this.pathCollectionList.Name = "pathCollectionList";
            this.pathCollectionList.OptionsBehavior.AllowIncrementalSearch = true;
            this.pathCollectionList.OptionsBehavior.AutoNodeHeight = false;
            this.pathCollectionList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.pathCollectionList.OptionsView.ShowIndicator = false;
            this.pathCollectionList.OptionsView.ShowRoot = false;
            this.pathCollectionList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cbxPathCollection});
            this.pathCollectionList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.pathCollectionList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.pathCollectionList_FocusedNodeChanged);
            // 
            // PathCollection
            // 
            resources.ApplyResources(this.PathCollection, "PathCollection");
            this.PathCollection.ColumnEdit = this.cbxPathCollection;
            this.PathCollection.FieldName = "CollectionName";
            this.PathCollection.Name = "PathCollection";
            // 
            // cbxPathCollection
            // 
            resources.ApplyResources(this.cbxPathCollection, "cbxPathCollection");
            this.cbxPathCollection.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxPathCollection.Buttons")))),});
            this.cbxPathCollection.Name = "cbxPathCollection";
            this.cbxPathCollection.SelectedIndexChanged += new System.EventHandler(this.cbxPathCollection_SelectedIndexChanged);
            // 
            // btnListMoveUp
            // 
            resources.ApplyResources(this.btnListMoveUp, "btnListMoveUp");
            this.globalImageListManager.SetGlobalImages(this.btnListMoveUp, new string[] {
            "ImageList"});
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
            this.globalImageListManager.SetGlobalImages(this.btnListMoveDown, new string[] {
            "ImageList"});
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
            // PackagePathPropertyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnListRemove);
            this.Controls.Add(this.btnListAdd);
            this.Controls.Add(this.btnListMoveDown);
            this.Controls.Add(this.btnListMoveUp);
            this.Controls.Add(this.pathCollectionList);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PackagePathPropertyControl";
            this.Load += new System.EventHandler(this.PackagePathPropertyControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pathCollectionList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxPathCollection)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
