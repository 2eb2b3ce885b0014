/*
 * Editor for a BasicTabDefinition. It pairs the data definition control with a tree list of
 * columns, where each row has name, order and hide cells, plus check boxes for card view and
 * only-show-ordered. The Definition setter lists the ordered names, numbered from 1, and then the
 * hidden names. UpdateAvailableColumns adds any column from the data that is not yet listed. The
 * getter rebuilds HiddenColumns and ColumnOrder from the rows, sorted by order number.
 * DataParameters supplies sample Schema, Object and Owner values under the same keys the runtime
 * tab uses.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Odbc.Scheme.Editor;
using Quest.Toad.Util.Iterators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.Odbc.Scheme.BasicTab
{
	public class BasicTabConfigControl : BaseDataConfigControl
	{
		/// <summary>
		/// Pairs a column name with the order number the user entered so the list can be sorted.
		/// CompareTo looks only at Order, and List.Sort is not stable, so names with equal numbers
		/// may come out in either order.
		/// </summary>
		struct ColumnOrder : IComparable
		{
			public readonly int Order;
			public readonly string Name;

			public ColumnOrder(int order, string name)
			{
				Order = order;
				Name = name;
			}

			public int CompareTo(object obj)
			{
				// obj must be a ColumnOrder; any other type makes this cast throw.
				ColumnOrder other = (ColumnOrder)obj;

				return Order.CompareTo(other.Order);
			}
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private TreeListColumn nameColumn;
		private TreeListColumn orderColumn;
		private TreeListColumn hideColumn;
		private RepositoryItemSpinEdit repositoryItemOrder;
		private RepositoryItemCheckEdit repositoryItemHide;
		private DevExpress.XtraEditors.CheckEdit onlyShowOrderedEdit;
		private DevExpress.XtraEditors.CheckEdit cardViewEdit;
		protected Quest.Toad.TreeList.ToadTreeList columnList;
		protected NJFLib.Controls.CollapsibleSplitter settingsSplitter;

		public BasicTabConfigControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			DataDefinitionControl.BringToFront();
		}

		protected override void UpdateAvailableColumns(List<string> columns)
		{
			base.UpdateAvailableColumns(columns);
			// Remove any of the columns that already exist in the column selection
			foreach (string name in new IterIsolate(columns))
			{
				// Names already in the tree are removed from columns, so only new ones get
				// appended below.
				foreach (TreeListNode node in columnList.Nodes)
				{
					if (node[0].ToString() == name)
					{
						columns.Remove(name);
					}
				}
			}
			// Add the 'new' columns
			foreach (string name in columns)
			{
				// New rows start with no order and not hidden, so they go into neither ColumnOrder
				// nor HiddenColumns until the user edits them.
				columnList.AppendNode(new object[] { name, null, false }, null);
			}
		}

		public override BaseTrlDefinition Definition
		{
			get
			{
				// The object held by the base class is changed in place, and both lists are
				// cleared so they are rebuilt from the tree alone.
				BasicTabDefinition definition = (BasicTabDefinition)base.Definition;
				definition.Definition = DataDefinitionControl.DataDefinition;
				definition.CardView = cardViewEdit.Checked;
				definition.OnlyShowSpecifiedColumns = onlyShowOrderedEdit.Checked;
				definition.HiddenColumns.Clear();
				definition.ColumnOrder.Clear();

				List<ColumnOrder> displayOrder = new List<ColumnOrder>();

				foreach (TreeListNode node in columnList.Nodes)
				{
					string name = (string)node[nameColumn];
					object o = node[orderColumn];
					bool hidden = (bool)node[hideColumn];

					// Hide wins: a hidden row with an order number is still left out of
					// ColumnOrder.
					if (hidden)
					{
						definition.HiddenColumns.Add(name);
					}
					else if (o != null)
					{
						int order;
						// Order 0 or an unparsable value means the column is unordered. Rows A=3,
						// B=1, C=0 give ColumnOrder { B, A }.
						if ((int.TryParse(o.ToString(), out order)) && (order != 0))
						{
							displayOrder.Add(new ColumnOrder(order, name));
						}
					}
				}

				displayOrder.Sort();

				foreach (ColumnOrder order in displayOrder)
				{
					definition.ColumnOrder.Add(order.Name);
				}

				return definition;
			}
			set
			{
				BasicTabDefinition definition = (BasicTabDefinition)value;

				DataDefinitionControl.DataDefinition = definition.Definition;

				int index = 0;
				foreach (string name in definition.ColumnOrder)
				{
					// The pre-increment numbers the rows 1, 2, 3, and so on, matching the non-zero
					// values the getter keeps.
					columnList.AppendNode(new object[] { name, ++index, false }, null);
				}

				foreach (string name in definition.HiddenColumns)
				{
					columnList.AppendNode(new object[] { name, null, true }, null);
				}

				cardViewEdit.Checked = definition.CardView;
				onlyShowOrderedEdit.Checked = definition.OnlyShowSpecifiedColumns;

				base.Definition = value;
			}
		}

		protected override Dictionary<string, object> DataParameters(DataDefinitionItem item)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			// Owner is added only when Extra has a value, while the runtime tab passes null for
			// it.
			parameters["Schema"] = ExampleSchema;
			Quest.Toad.Trl.ITrl parser = ExampleObjectTrl;
			if (parser != null)
			{
				parameters["Object"] = parser.Parser.DatabaseObject;
				if (parser.Parser.Extra != null && parser.Parser.Extra.Length > 0)
				{
					parameters["Owner"] = parser.Parser.Extra[0];
				}
			}
			return parameters;
		}

		protected override string[] AvailableParameters(DataDefinitionItem item)
		{
			return new string[] { "Schema", "Owner", "Object" };
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicTabConfigControl));
			this.columnList = new Quest.Toad.TreeList.ToadTreeList();
			this.nameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.orderColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemOrder = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.hideColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemHide = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.cardViewEdit = new DevExpress.XtraEditors.CheckEdit();
			this.onlyShowOrderedEdit = new DevExpress.XtraEditors.CheckEdit();
			this.settingsSplitter = new NJFLib.Controls.CollapsibleSplitter();
			((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
			this.bottomPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bottomGroup)).BeginInit();
			this.bottomGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.topPanel)).BeginInit();
			this.topPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.basicGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemOrder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHide)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cardViewEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.onlyShowOrderedEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// bottomPanel
			// 
			this.helpTopicProvider.SetHelpFile(this.bottomPanel, "");
			this.helpTopicProvider.SetHelpTopic(this.bottomPanel, "");
			resources.ApplyResources(this.bottomPanel, "bottomPanel");
			this.toolTip.SetSuperTip(this.bottomPanel, null);
			// 
			// bottomGroup.Panel
			// 
			this.bottomGroup.Controls.Add(this.onlyShowOrderedEdit);
			this.bottomGroup.Controls.Add(this.cardViewEdit);
			this.bottomGroup.Controls.Add(this.columnList);
			this.helpTopicProvider.SetHelpFile(this.bottomGroup, "");
			this.helpTopicProvider.SetHelpTopic(this.bottomGroup, "");
			resources.ApplyResources(this.bottomGroup, "bottomGroup");
			this.toolTip.SetSuperTip(this.bottomGroup, null);
			// 
			// dataDefinitionControl
			// 
			this.dataDefinitionControl.AllowSetSchema = true;
			this.helpTopicProvider.SetHelpFile(this.dataDefinitionControl, "");
			this.helpTopicProvider.SetHelpTopic(this.dataDefinitionControl, "");
			resources.ApplyResources(this.dataDefinitionControl, "dataDefinitionControl");
			this.toolTip.SetSuperTip(this.dataDefinitionControl, null);
			// 
			// topPanel
			// 
			this.helpTopicProvider.SetHelpFile(this.topPanel, "");
			this.helpTopicProvider.SetHelpTopic(this.topPanel, "");
			resources.ApplyResources(this.topPanel, "topPanel");
			this.toolTip.SetSuperTip(this.topPanel, null);
			// 
			// basicGroup
			// 
			this.helpTopicProvider.SetHelpFile(this.basicGroup, "");
			this.helpTopicProvider.SetHelpTopic(this.basicGroup, "");
			resources.ApplyResources(this.basicGroup, "basicGroup");
			this.toolTip.SetSuperTip(this.basicGroup, null);
			// 
			// columnList
			// 
			resources.ApplyResources(this.columnList, "columnList");
			this.columnList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.nameColumn,
            this.orderColumn,
            this.hideColumn});
			this.helpTopicProvider.SetHelpFile(this.columnList, "");
			this.helpTopicProvider.SetHelpTopic(this.columnList, "");
			this.columnList.Name = "columnList";
			this.columnList.OptionsMenu.EnableColumnMenu = false;
			this.columnList.OptionsMenu.EnableFooterMenu = false;
			this.columnList.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.columnList.OptionsView.ShowButtons = false;
			this.columnList.OptionsView.ShowIndicator = false;
			this.columnList.OptionsView.ShowRoot = false;
			this.columnList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemOrder,
            this.repositoryItemHide});
			// 
			// nameColumn
			// 
			resources.ApplyResources(this.nameColumn, "nameColumn");
			this.nameColumn.FieldName = "name";
			this.nameColumn.Name = "nameColumn";
			// 
			// orderColumn
			// 
			resources.ApplyResources(this.orderColumn, "orderColumn");
			this.orderColumn.ColumnEdit = this.repositoryItemOrder;
			this.orderColumn.FieldName = "order";
			this.orderColumn.Name = "orderColumn";
			this.orderColumn.OptionsColumn.FixedWidth = true;
			// 
			// repositoryItemOrder
			// 
			resources.ApplyResources(this.repositoryItemOrder, "repositoryItemOrder");
			this.repositoryItemOrder.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemOrder.Name = "repositoryItemOrder";
			// 
			// hideColumn
			// 
			resources.ApplyResources(this.hideColumn, "hideColumn");
			this.hideColumn.ColumnEdit = this.repositoryItemHide;
			this.hideColumn.FieldName = "hide";
			this.hideColumn.Name = "hideColumn";
			this.hideColumn.OptionsColumn.FixedWidth = true;
			// 
			// repositoryItemHide
			// 
			resources.ApplyResources(this.repositoryItemHide, "repositoryItemHide");
			this.repositoryItemHide.Name = "repositoryItemHide";
			// 
			// cardViewEdit
			// 
			resources.ApplyResources(this.cardViewEdit, "cardViewEdit");
			this.helpTopicProvider.SetHelpFile(this.cardViewEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.cardViewEdit, "");
			this.cardViewEdit.Name = "cardViewEdit";
			this.cardViewEdit.Properties.Caption = resources.GetString("cardViewEdit.Properties.Caption");
			// 
			// onlyShowOrderedEdit
			// 
			resources.ApplyResources(this.onlyShowOrderedEdit, "onlyShowOrderedEdit");
			this.helpTopicProvider.SetHelpFile(this.onlyShowOrderedEdit, "");
			this.helpTopicProvider.SetHelpTopic(this.onlyShowOrderedEdit, "");
			this.onlyShowOrderedEdit.Name = "onlyShowOrderedEdit";
			this.onlyShowOrderedEdit.Properties.Caption = resources.GetString("onlyShowOrderedEdit.Properties.Caption");
			// 
			// settingsSplitter
			// 
			this.settingsSplitter.AnimationDelay = 20;
			this.settingsSplitter.AnimationStep = 20;
			this.settingsSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.settingsSplitter.ControlToHide = this.bottomPanel;
			resources.ApplyResources(this.settingsSplitter, "settingsSplitter");
			this.settingsSplitter.ExpandParentForm = false;
			this.helpTopicProvider.SetHelpFile(this.settingsSplitter, "");
			this.helpTopicProvider.SetHelpTopic(this.settingsSplitter, "");
			this.settingsSplitter.HotColor = System.Drawing.Color.Lavender;
			this.settingsSplitter.Name = "settingsSplitter";
			this.toolTip.SetSuperTip(this.settingsSplitter, null);
			this.settingsSplitter.TabStop = false;
			this.settingsSplitter.UseAnimations = false;
			this.settingsSplitter.VisualStyle = NJFLib.Controls.VisualStyles.XP;
			// 
			// BasicTabConfigControl
			// 
			this.Controls.Add(this.settingsSplitter);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "BasicTabConfigControl";
			this.toolTip.SetSuperTip(this, null);
			this.Controls.SetChildIndex(this.bottomPanel, 0);
			this.Controls.SetChildIndex(this.settingsSplitter, 0);
			this.Controls.SetChildIndex(this.topPanel, 0);
			this.Controls.SetChildIndex(this.dataDefinitionControl, 0);
			((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
			this.bottomPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.bottomGroup)).EndInit();
			this.bottomGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.topPanel)).EndInit();
			this.topPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.basicGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemOrder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHide)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cardViewEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.onlyShowOrderedEdit.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
