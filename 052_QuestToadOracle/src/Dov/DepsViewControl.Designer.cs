using DevExpress.Utils;
using DevExpress.XtraTreeList;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.TreeList;
namespace Quest.Toad.Oracle.Dov
{
	public sealed class DepsViewControl : Quest.Toad.Controls.BaseUserControl
	{
		private BackgroundCachedTrl trl;

		private CreateTrlCallback createTrlCallback;

		private System.ComponentModel.IContainer components;

		private ToadTreeList treeListDependencies;

		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnOwner;

		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;

		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;

		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnStatus;

		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnID;

		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnParentID;

		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnLevel;

		public DepsViewControl()
		{
			this.InitializeComponent();
		}

		public DepsViewControl(CreateTrlCallback createTrl) : this()
		{
			this.createTrlCallback = createTrl;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				this.Trl = null;
			}
			base.Dispose(disposing);
		}

		public BackgroundCachedTrl Trl
		{
			get
			{
				return trl;
			}
			set
			{
				if (trl != null)
				{
					trl.Updated -= TrlUpdated;
				}
				trl = value;
				if (trl != null)
				{
					trl.Updated += TrlUpdated;
					TrlUpdated(this, null);
				}
			}
		}

		private void TrlUpdated(object sender, System.EventArgs e)
		{
			this.UpdateTree((FastTable)(object)trl.Data);
		}

		private void UpdateTree(FastTable dataTable)
		{
			this.treeListDependencies.ClearNodes();
			if (dataTable != null)
			{
				DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode = null;
				foreach (FastRow fastRow in dataTable.Rows)
				{
					decimal num = (decimal)fastRow[dataTable.Columns["LEVEL"]];
					if (treeListNode == null || num == 1m)
					{
						treeListNode = this.treeListDependencies.AppendNode(fastRow.ItemArray, -1);
					}
					else if ((decimal)treeListNode.GetValue("ID") != (decimal)fastRow[dataTable.Columns["PARENTID"]] || (decimal)treeListNode.GetValue("LEVEL") != num - 1m)
					{
						bool flag = false;
						while (!flag && (decimal)treeListNode.GetValue("ID") != (decimal)fastRow[dataTable.Columns["PARENTID"]] && (decimal)treeListNode.GetValue("LEVEL") != num - 1m)
						{
							if (treeListNode.ParentNode == null)
							{
								flag = true;
								treeListNode = this.treeListDependencies.AppendNode(fastRow.ItemArray, -1);
							}
							else
							{
								treeListNode = treeListNode.ParentNode;
							}
						}
						if (!flag)
						{
							treeListNode = this.treeListDependencies.AppendNode(fastRow.ItemArray, treeListNode);
						}
					}
					else
					{
						treeListNode = this.treeListDependencies.AppendNode(fastRow.ItemArray, treeListNode);
					}
					treeListNode.Tag = fastRow;
				}
				this.treeListDependencies.ExpandAll();
			}
		}

		public static DepsViewControl CheckControl(ITrl trl, System.Windows.Forms.Control oldControl, Quest.Toad.Trl.CreateTrlCallback createTrlCallback)
		{
			DepsViewControl depsViewControl = oldControl as DepsViewControl;
			if (depsViewControl != null)
			{
				BackgroundCachedTrl trl2 = depsViewControl.Trl;
				BackgroundCachedTrl backgroundCachedTrl = trl as BackgroundCachedTrl;
				if (trl2 == null && backgroundCachedTrl == null)
				{
					if (depsViewControl.Trl != null && trl.GetType() == depsViewControl.Trl.GetType() && depsViewControl.CreateTrlCallback != createTrlCallback)
					{
						return depsViewControl;
					}
				}
				else if (trl2 != null && backgroundCachedTrl != null && trl2.GetType() == backgroundCachedTrl.GetType() && depsViewControl.CreateTrlCallback == createTrlCallback)
				{
					return depsViewControl;
				}
			}
			return new DepsViewControl(createTrlCallback);
		}

		private CreateTrlCallback CreateTrlCallback
		{
			get
			{
				if (createTrlCallback != null)
				{
					return createTrlCallback;
				}
				return null;
			}
		}

		private void treeListDependencies_DoubleClick(object sender, System.EventArgs e)
		{
		}

		private void treeListDependencies_Click(object sender, System.EventArgs e)
		{
			DevExpress.XtraTreeList.Nodes.TreeListNode focusedNode = this.treeListDependencies.FocusedNode;
			if (focusedNode != null)
			{
				FastRow dataRow = focusedNode.Tag as FastRow;
				if (dataRow != null)
				{
					Quest.Toad.Dov.BaseGridViewControl.FollowLink(this.CreateTrlCallback(this.trl, focusedNode.Tag as FastRow));
				}
			}
		}

		private void treeListDependencies_MouseHover(object sender, System.EventArgs e)
		{
			DevExpress.XtraTreeList.TreeListHitInfo treeListHitInfo = this.treeListDependencies.CalcHitInfo(this.treeListDependencies.PointToClient(System.Windows.Forms.Control.MousePosition));
			DevExpress.XtraTreeList.Nodes.TreeListNode node = treeListHitInfo.Node;
			if (node != null)
			{
				this.treeListDependencies.Cursor = System.Windows.Forms.Cursors.Hand;
				return;
			}
			this.treeListDependencies.Cursor = System.Windows.Forms.Cursors.Default;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DepsViewControl));
			this.treeListDependencies = new Quest.Toad.TreeList.ToadTreeList();
			this.treeListColumnOwner = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnParentID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnLevel = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			((System.ComponentModel.ISupportInitialize)(this.treeListDependencies)).BeginInit();
			this.SuspendLayout();
			this.treeListDependencies.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[]
			{
				this.treeListColumnOwner,
				this.treeListColumnType,
				this.treeListColumnName,
				this.treeListColumnStatus,
				this.treeListColumnID,
				this.treeListColumnParentID,
				this.treeListColumnLevel
			});
			componentResourceManager.ApplyResources(this.treeListDependencies, "treeListDependencies");
			this.helpTopicProvider.SetHelpFile(this.treeListDependencies, "");
			this.helpTopicProvider.SetHelpTopic(this.treeListDependencies, "");
			this.treeListDependencies.Name = "treeListDependencies";
			this.treeListDependencies.OptionsBehavior.Editable = false;
			this.treeListDependencies.OptionsSelection.InvertSelection = true;
			this.treeListDependencies.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
			this.treeListDependencies.OptionsView.ShowHorzLines = false;
			this.treeListDependencies.OptionsView.ShowIndicator = false;
			this.treeListDependencies.OptionsView.ShowVertLines = false;
			this.treeListDependencies.MouseHover += new System.EventHandler(this.treeListDependencies_MouseHover);
			this.treeListDependencies.DoubleClick += new System.EventHandler(this.treeListDependencies_DoubleClick);
			this.treeListDependencies.Click += new System.EventHandler(this.treeListDependencies_Click);
			componentResourceManager.ApplyResources(this.treeListColumnOwner, "treeListColumnOwner");
			this.treeListColumnOwner.Name = "treeListColumnOwner";
			componentResourceManager.ApplyResources(this.treeListColumnType, "treeListColumnType");
			this.treeListColumnType.Name = "treeListColumnType";
			componentResourceManager.ApplyResources(this.treeListColumnName, "treeListColumnName");
			this.treeListColumnName.Name = "treeListColumnName";
			componentResourceManager.ApplyResources(this.treeListColumnStatus, "treeListColumnStatus");
			this.treeListColumnStatus.Name = "treeListColumnStatus";
			componentResourceManager.ApplyResources(this.treeListColumnID, "treeListColumnID");
			this.treeListColumnID.Name = "treeListColumnID";
			componentResourceManager.ApplyResources(this.treeListColumnParentID, "treeListColumnParentID");
			this.treeListColumnParentID.Name = "treeListColumnParentID";
			componentResourceManager.ApplyResources(this.treeListColumnLevel, "treeListColumnLevel");
			this.treeListColumnLevel.Name = "treeListColumnLevel";
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.treeListDependencies);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			base.Name = "DepsViewControl";
			((System.ComponentModel.ISupportInitialize)(this.treeListDependencies)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
