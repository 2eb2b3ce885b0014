/*
 * Provides the editor panel for a foreign key: the user picks a parent table, one of its
 * constraints (or, when the connection is not "DB2", an index), and this table's own columns, and
 * sets the delete/update actions and the enforce, trusted and query-optimization flags. Choosing a
 * parent table clears the parent-column grid and reloads that table's constraints. Choosing a
 * constraint or index then loads its columns into the grid. Callers must assign Connection before
 * the load methods, because it is pushed to the child controls and decides which options are
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Quest.Toad.Controls;
using Quest.Toad.Util;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.DB2.DB;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl;

namespace Quest.Toad.DB2.Doe.Constraint
{
	public sealed class ForeignKeyConstraintControl : BaseUserControl
	{
		#region designer generated variables

		private System.Windows.Forms.Panel pnlSchemaTable;
		private DevExpress.XtraEditors.GroupControl grpParentTable;
		private System.Windows.Forms.Panel pnlParentColumns;
		private TableColumnsGridControl parentTableColumnsControl;

		private System.Windows.Forms.Panel pnlParent;
		private ConstraintOrIndexListControl constraintOrIndexListControl;
		private System.Windows.Forms.Label lblConstraint;
		private System.Windows.Forms.Label lblTableSchema;
		private System.Windows.Forms.Label lblTableName;
		private SchemaTableControl schemaTableControl;

		private System.Windows.Forms.Panel pnlComment;
		private DevExpress.XtraEditors.TextEdit edtComment;
		private System.Windows.Forms.Label lblComment;

		private System.Windows.Forms.Panel pnlOptions;
		private DevExpress.XtraEditors.CheckEdit chkEnableQueryOpt;
		private DevExpress.XtraEditors.CheckEdit chkEnforce;
		private DevExpress.XtraEditors.GroupControl grpOnUpdate;
		private DevExpress.XtraEditors.CheckEdit rbUpdateRestrict;
		private DevExpress.XtraEditors.CheckEdit rbUpdateNoAction;
		private DevExpress.XtraEditors.GroupControl grpOnDelete;
		private DevExpress.XtraEditors.CheckEdit rbDeleteSetToNull;
		private DevExpress.XtraEditors.CheckEdit rbDeleteCascade;
		private DevExpress.XtraEditors.CheckEdit rbDeleteRestrict;
		private DevExpress.XtraEditors.CheckEdit rbDeleteNoAction;

		private DevExpress.XtraEditors.GroupControl grpThisTable;
		private SelectTableColumnsControl constraintColumnsControl;
		private DevExpress.XtraEditors.SimpleButton downParentColumnButton;
		private DevExpress.XtraEditors.SimpleButton upParentColumnButton;
		/// <summary>
		/// Backing field for Connection; null until a caller assigns one, and every branch that
		/// reads the connection type tests it or the Connection property.
		/// </summary>
		private IConnection m_connection;
		private DevExpress.XtraEditors.CheckEdit ceTrusted;
		private DevExpress.XtraEditors.SplitContainerControl topSplitter;
		private DevExpress.XtraEditors.SplitContainerControl mainSplitter;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.PanelControl panelControl2;

		#endregion

		#region members
		/// <summary>
		/// Passed unchanged to RetrieveTableConstraints whenever the parent table changes; callers
		/// toggle it through the Loading property.
		/// </summary>
		bool m_loading = false;
		#endregion

		#region constructor

		public ForeignKeyConstraintControl()
		{
			InitializeComponent();
			
			upParentColumnButton.ImageList = GlobalImageListManager.ImageList;
			downParentColumnButton.ImageList = GlobalImageListManager.ImageList;
			
			this.downParentColumnButton.Click += new System.EventHandler(this.downParentColumnButton_Click);
			this.upParentColumnButton.Click += new System.EventHandler(this.upParentColumnButton_Click);

			constraintOrIndexListControl.ConstraintOrIndexChanged += new EventHandler(ConstraintOrIndexListControl_ConstraintOrIndexChanged);
			schemaTableControl.TableChanged += new EventHandler(schemaTableControl_TableChanged);

			chkEnforce.CheckedChanged += new EventHandler(chkEnforce_CheckedChanged);
			// Runs while the connection is still null, so the trusted box always starts disabled.
			UpdateTrustedState();

			// this table columns
			constraintColumnsControl = new SelectTableColumnsControl();
			grpThisTable.Controls.Add(constraintColumnsControl);

			this.constraintColumnsControl.AllowDrop = true;
			this.constraintColumnsControl.Appearance.BackColor = this.BackColor;
			this.constraintColumnsControl.Appearance.Options.UseBackColor = true;
			this.constraintColumnsControl.BusinessTimeWithoutOverlaps = false;
			this.constraintColumnsControl.BusinessTimeWithoutOverlapsVisible = false;
			this.constraintColumnsControl.IncludedColumnsEnabled = false;
			this.constraintColumnsControl.IncludedColumnsVisible = false;
			this.constraintColumnsControl.KeyExpressionsIncludeVisible = false;
			this.constraintColumnsControl.KeyExpressionsVisible = false;
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ForeignKeyConstraintControl));

			resources.ApplyResources(this.constraintColumnsControl, "constraintColumnsControl");
			this.helpTopicProvider.SetHelpFile(this.constraintColumnsControl, "");
			this.helpTopicProvider.SetHelpTopic(this.constraintColumnsControl, "");
			this.constraintColumnsControl.Name = "constraintColumnsControl";
			
			this.constraintColumnsControl.RandomSortVisible = false;
			this.constraintColumnsControl.SelectedColumnsCaption = "Constraint Columns";
			
			this.constraintColumnsControl.SortColumnVisible = false;
			this.constraintColumnsControl.Dock = DockStyle.Fill;
		}

		#endregion

		#region dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Removes the four handlers that the constructor attached to the child controls.
				this.downParentColumnButton.Click -= new System.EventHandler(this.downParentColumnButton_Click);
				this.upParentColumnButton.Click -= new System.EventHandler(this.upParentColumnButton_Click);
				constraintOrIndexListControl.ConstraintOrIndexChanged -= new EventHandler(ConstraintOrIndexListControl_ConstraintOrIndexChanged);
				schemaTableControl.TableChanged -= new EventHandler(schemaTableControl_TableChanged);
			}
			base.Dispose(disposing);
		}

		#endregion

		#region properties

		#region Connection
		[Browsable(false)]
		public IConnection Connection
		{
			get { return m_connection; }
			set
			{
				m_connection = value;
				schemaTableControl.Connection = Connection;
				constraintOrIndexListControl.Connection = Connection;
				UpdateTrustedState();
				// A null connection still gets the "Constraint:" caption; any type other than
				// "DB2" gets "Index:".
				lblConstraint.Text = (m_connection == null || m_connection.Type == "DB2") ? Global.GetString("Constraint:") : Global.GetString("Index:");

				// On z/OS the comment box, the on-update group and the reorder buttons are hidden,
				// and the parent-column grid takes the whole panel.
				if (m_connection != null && m_connection.IsZos()) {
					pnlComment.Visible = false;
					grpOnUpdate.Visible = false;
					downParentColumnButton.Hide();
					upParentColumnButton.Hide();
					parentTableColumnsControl.Dock = DockStyle.Fill;
				}
			}
		}
		#endregion

		#region Loading
		[Browsable(false)]
		public bool Loading
		{
			get { return m_loading; }
			set { m_loading = value; }
		}
		#endregion

		#region ConstraintColumnsSelectorControl
		[Browsable(false)]
		public SelectTableColumnsControl ConstraintColumnsSelectorControl
		{
			get { return constraintColumnsControl; }
		}
		#endregion

		#region Comment edit box
		[Description("Edit box for Comment")]
		public DevExpress.XtraEditors.TextEdit edtComments
		{
			get { return this.edtComment; }
		}
		#endregion

		#region Parent Table Name
		[Description("Parent Table Name")]
		public string ParentTableName
		{
			get { return schemaTableControl.ObjectName; }
			set { schemaTableControl.ObjectName = value;}
		}
		#endregion

		#region Parent Table Schema
		[Description("Parent Table Schema")]
		public string ParentTableSchema
		{
			get { return schemaTableControl.SchemaName; }
			set { schemaTableControl.SchemaName = value;}
		}
		#endregion

		#region Parent Constraint
		[Description("Parent Constraint")]
		public string ParentConstraint
		{
			get { return constraintOrIndexListControl.ConstraintName; }
			set { constraintOrIndexListControl.ConstraintName = value; }
		}
		#endregion

		#region Parent  Index
		[Description("Parent Constraint Index")]
		public string ParentIndex
		{
			get { return constraintOrIndexListControl.ConstraintIndexName; }
			set { constraintOrIndexListControl.ConstraintIndexName = value; }
		}
		#endregion

		#region Parent Table Columns Control
		[Description("Parent Table Columns Control")]
		public TableColumnsGridControl ParentColumnsControl
		{
			get { return this.parentTableColumnsControl; }
		}
		#endregion

		#region Contraint List Control
		[Description("Contraint List Control")]
		public ConstraintOrIndexListControl ConstraintOrIndexListControl
		{
			get { return this.constraintOrIndexListControl; }
		}
		#endregion

		#region Delete Action
		[Description("Delete Action")]
		public DeleteAction DeleteAction
		{
			// Radio boxes are tested in a fixed order, and the first checked one wins; with none
			// checked the result is None.
			get
			{
				if (rbDeleteNoAction.Checked)
					return DeleteAction.None;
				if (rbDeleteRestrict.Checked)
					return DeleteAction.Restrict;
				if (rbDeleteCascade.Checked)
					return DeleteAction.Cascade;
				if (rbDeleteSetToNull.Checked)
					return DeleteAction.SetToNull;

				return DeleteAction.None;
			}
			set
			{
				switch (value)
				{
					case DeleteAction.None:
						rbDeleteNoAction.Checked = true;
						break;
					case DeleteAction.Restrict:
						rbDeleteRestrict.Checked = true;
						break;
					case DeleteAction.Cascade:
						rbDeleteCascade.Checked = true;
						break;
					case DeleteAction.SetToNull:
						rbDeleteSetToNull.Checked = true;
						break;
					// A value outside the four cases clears every delete radio box, so the getter
					// then reports None.
					default:
						rbDeleteNoAction.Checked = false;
						rbDeleteRestrict.Checked = false;
						rbDeleteCascade.Checked = false;
						rbDeleteSetToNull.Checked = false;
						break;
				}
			}
		}

		#endregion

		#region UpdateAction
		[Description("Update Action")]
		public UpdateAction UpdateAction
		{
			// Only two update actions exist, so anything that is not Restrict reads back as None,
			// including the case where neither box is checked.
			get
			{
				if (rbUpdateNoAction.Checked)
					return UpdateAction.None;
				if (rbUpdateRestrict.Checked)
					return UpdateAction.Restrict;
				return UpdateAction.None;
			}
			set
			{
				switch (value)
				{
					case UpdateAction.None:
						rbUpdateNoAction.Checked = true;
						break;
					case UpdateAction.Restrict:
						rbUpdateRestrict.Checked = true;
						break;
					default:
						rbUpdateNoAction.Checked = false;
						rbUpdateRestrict.Checked = false;
						break;
				}
			}
		}
		#endregion

		#region Enforce
		[Description("Enforce Option")]
		public bool Enforce
		{
			get { return chkEnforce.Checked; }
			set { chkEnforce.Checked = value; }
		}

		[Description("Trusted Option")]
		public bool Trusted
		{
			get { return ceTrusted.Checked; }
			set { ceTrusted.Checked = value; }
		}
		#endregion

		#region EnableQueryOpt
		[Description("Enable Query Optimization Option")]
		public bool EnableQueryOpt
		{
			get { return chkEnableQueryOpt.Checked; }
			set { chkEnableQueryOpt.Checked = value; }
		}
		#endregion

		#region Comment
		[Description("Comment")]
		public string Comment
		{
			get { return edtComment.Text; }
			set { edtComment.Text = value; }
		}
		#endregion

		#endregion

		#region methods
		public void LoadTableColumns(IConnection connection, string tableName, string tableSchema)
		{
			// This check reads the control's Connection property and not the connection argument,
			// so Connection must already be set; the argument only feeds the column load.
			if (Connection.Type == "DB2ZOS")
			{
				chkEnableQueryOpt.Visible = false;
			}
			this.constraintColumnsControl.LoadTableColumns(connection, tableName, tableSchema, false);
		}
		#endregion

		#region private methods
		private void LoadTableConstraints()
		{
			// Reads schema and table from the picker, so it has to run after the picker's table
			// has changed.
			this.ConstraintOrIndexListControl.RetrieveTableConstraints(this.schemaTableControl.SchemaName, this.schemaTableControl.ObjectName, m_loading);
		}

		private void LoadConstraintColumns()
		{
			if (Connection != null)
			{
				// On z/OS the list holds a qualified index name. For example, "SCH.IX1" splits
				// into parts[0] "SCH", passed as the schema, and parts[1] "IX1", passed as the
				// name.
				if (Connection.Type == "DB2ZOS")
				{
					string index = this.ConstraintOrIndexListControl.ConstraintIndexName;
					if (!string.IsNullOrEmpty(index))
					{
						var parts = index.Split('.');
						this.parentTableColumnsControl.RetrieveIndexColumns(Connection, parts[1].RealObjectName(), parts[0].RealObjectName());
					}
					// Leaves the grid docking and button visibility as the Connection setter left
					// them.
					return;
				}
				else
				{
					this.parentTableColumnsControl.RetrieveConstraintColumns(Connection, this.schemaTableControl.ObjectName, this.schemaTableControl.SchemaName, this.ConstraintOrIndexListControl.ConstraintName, "ForeignKey");
					// The reorder buttons only matter when there are at least two parent columns
					// to swap.
					bool moreThanOneRow =
						this.parentTableColumnsControl.DataTable != null &&
						this.parentTableColumnsControl.DataTable.Rows.Count > 1;
					this.upParentColumnButton.Visible = this.downParentColumnButton.Visible = moreThanOneRow;
					
					if (moreThanOneRow) {
						this.parentTableColumnsControl.Dock = DockStyle.None;
						this.parentTableColumnsControl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
						// When the buttons are shown, the grid is undocked and narrowed by 46
						// pixels to leave room for them. For example, a panel 300 wide gives a
						// grid 254 wide. Panels 46 or narrower keep the grid's current width.
						if (this.pnlParentColumns.Size.Width > 46)
						{
							this.parentTableColumnsControl.Size = new Size(this.pnlParentColumns.Size.Width - 46, this.parentTableColumnsControl.Size.Height);
						}
					} else {
						// With zero or one column the buttons are hidden and the grid fills the
						// panel again.
						this.parentTableColumnsControl.Dock = DockStyle.Fill;
					}
				}
			}
		}
		#endregion

		#region event handlets
		private void schemaTableControl_TableChanged(object sender, EventArgs e)
		{
			// Clears the old parent columns first so they do not stay visible while the new
			// table's constraints load.
			this.parentTableColumnsControl.DataTable.Clear();
			this.LoadTableConstraints();
		}

		/// <summary>
		/// Fired when the user picks a different parent constraint or index; it reloads the
		/// parent-column grid through LoadConstraintColumns.
		/// </summary>
		private void ConstraintOrIndexListControl_ConstraintOrIndexChanged(object sender, EventArgs e)
		{
			this.LoadConstraintColumns();
		}

		private void upParentColumnButton_Click(object sender, EventArgs e)
		{
			GridView grid = this.parentTableColumnsControl.GridView;
			if (grid != null)
			{
				int count = grid.SelectedRowsCount;
				// If any selected row is already at the top, the whole move is cancelled, so no
				// selected row moves past another.
				for (int i = 0; i < count; i++)
				{
					if (grid.GetSelectedRows()[i] == 0)
						return;
				}
				for (int i = 0; i < count; i++)
				{
					int row = grid.GetSelectedRows()[i];
					if (row <= 0)
						break;
					// Swaps only the "Order" values of the selected row and the row above it. For
					// example, a selected row with Order 3 under a row with Order 2 ends with
					// Order 2, and the upper row gets 3.
					System.Data.DataRow selectedRow = grid.GetDataRow(row);
					System.Data.DataRow aboveRow = grid.GetDataRow(row - 1);
					try
					{
						// BeginUpdate and EndUpdate bracket each swap, and the finally block
						// resumes grid updates even if a cell assignment throws.
						grid.BeginUpdate();
						object selectedOrder = selectedRow["Order"];
						selectedRow["Order"] = aboveRow["Order"];
						aboveRow["Order"] = selectedOrder;
					}
					finally
					{
						grid.EndUpdate();
					}
				}
			}
		}

		private void downParentColumnButton_Click(object sender, EventArgs e)
		{
			GridView grid = this.parentTableColumnsControl.GridView;
			if (grid != null)
			{
				int count = grid.SelectedRowsCount;
				// Walks the selection from its last entry to its first, and stops at the first
				// row, in that order, that is already the grid's last row. Unlike the up button,
				// it does not check the whole selection first.
				for (int i = count - 1; i >= 0; i--)
				{
					int row = grid.GetSelectedRows()[i];
					if (row >= grid.RowCount - 1)
						break;
					System.Data.DataRow selectedRow = grid.GetDataRow(row);
					System.Data.DataRow belowRow = grid.GetDataRow(row + 1);
					try
					{
						grid.BeginUpdate();
						// Swaps the "Order" values of the selected row and the row below it, in
						// the same way as the up button.
						object selectedOrder = selectedRow["Order"];
						selectedRow["Order"] = belowRow["Order"];
						belowRow["Order"] = selectedOrder;
					}
					finally
					{
						grid.EndUpdate();
					}
				}
			}
		}

		/// <summary>
		/// Recomputes whether the trusted option may be edited each time Enforce is toggled.
		/// </summary>
		private void chkEnforce_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateTrustedState();
		}

		private bool IsTrustedAcceptable()
		{
			// Trusted is editable only for a "DB2" connection with a major version of 10 or higher
			// and with Enforce unchecked. For example, a version 11 connection enables it until
			// Enforce is checked; a null connection always disables it.
			return Connection != null ? Connection.Type == "DB2" && Connection.Version.Major >= 10 && !chkEnforce.Checked : false;
		}

		private void UpdateTrustedState()
		{
			// This changes only whether the box is enabled. Its checked value stays as it was, so
			// Trusted can still return true while the box is disabled.
			ceTrusted.Enabled = IsTrustedAcceptable();
		}
		#endregion
		#region designer code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ForeignKeyConstraintControl));
			this.mainSplitter = new DevExpress.XtraEditors.SplitContainerControl();
			this.pnlSchemaTable = new System.Windows.Forms.Panel();
			this.grpParentTable = new DevExpress.XtraEditors.GroupControl();
			this.topSplitter = new DevExpress.XtraEditors.SplitContainerControl();
			this.pnlParent = new System.Windows.Forms.Panel();
			this.constraintOrIndexListControl = new Quest.Toad.DB2.Doe.Constraint.ConstraintOrIndexListControl();
			this.lblConstraint = new System.Windows.Forms.Label();
			this.lblTableSchema = new System.Windows.Forms.Label();
			this.lblTableName = new System.Windows.Forms.Label();
			this.schemaTableControl = new Quest.Toad.DB2.Doe.SchemaTableControl();
			this.pnlParentColumns = new System.Windows.Forms.Panel();
			this.downParentColumnButton = new DevExpress.XtraEditors.SimpleButton();
			this.upParentColumnButton = new DevExpress.XtraEditors.SimpleButton();
			this.parentTableColumnsControl = new Quest.Toad.DB2.Doe.TableColumnsGridControl();
			this.grpThisTable = new DevExpress.XtraEditors.GroupControl();
			this.pnlComment = new System.Windows.Forms.Panel();
			this.edtComment = new DevExpress.XtraEditors.TextEdit();
			this.lblComment = new System.Windows.Forms.Label();
			this.pnlOptions = new System.Windows.Forms.Panel();
			this.chkEnableQueryOpt = new DevExpress.XtraEditors.CheckEdit();
			this.ceTrusted = new DevExpress.XtraEditors.CheckEdit();
			this.chkEnforce = new DevExpress.XtraEditors.CheckEdit();
			this.grpOnUpdate = new DevExpress.XtraEditors.GroupControl();
			this.rbUpdateRestrict = new DevExpress.XtraEditors.CheckEdit();
			this.rbUpdateNoAction = new DevExpress.XtraEditors.CheckEdit();
			this.grpOnDelete = new DevExpress.XtraEditors.GroupControl();
			this.rbDeleteSetToNull = new DevExpress.XtraEditors.CheckEdit();
			this.rbDeleteCascade = new DevExpress.XtraEditors.CheckEdit();
			this.rbDeleteRestrict = new DevExpress.XtraEditors.CheckEdit();
			this.rbDeleteNoAction = new DevExpress.XtraEditors.CheckEdit();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)(this.mainSplitter)).BeginInit();
			this.mainSplitter.SuspendLayout();
			this.pnlSchemaTable.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpParentTable)).BeginInit();
			this.grpParentTable.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.topSplitter)).BeginInit();
			this.topSplitter.SuspendLayout();
			this.pnlParent.SuspendLayout();
			this.pnlParentColumns.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpThisTable)).BeginInit();
			this.pnlComment.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtComment.Properties)).BeginInit();
			this.pnlOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkEnableQueryOpt.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceTrusted.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkEnforce.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpOnUpdate)).BeginInit();
			this.grpOnUpdate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbUpdateRestrict.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbUpdateNoAction.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpOnDelete)).BeginInit();
			this.grpOnDelete.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbDeleteSetToNull.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbDeleteCascade.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbDeleteRestrict.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbDeleteNoAction.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.SuspendLayout();
			// 
			// mainSplitter
			// 
			resources.ApplyResources(this.mainSplitter, "mainSplitter");
			this.helpTopicProvider.SetHelpFile(this.mainSplitter, "");
			this.helpTopicProvider.SetHelpTopic(this.mainSplitter, "");
			this.mainSplitter.Horizontal = false;
			this.mainSplitter.Name = "mainSplitter";
			this.mainSplitter.Panel1.Controls.Add(this.pnlSchemaTable);
			// 
			// mainSplitter.Panel2
			// 
			this.mainSplitter.Panel2.Controls.Add(this.grpThisTable);
			this.mainSplitter.SplitterPosition = 145;
			// 
			// pnlSchemaTable
			// 
			this.pnlSchemaTable.Controls.Add(this.grpParentTable);
			resources.ApplyResources(this.pnlSchemaTable, "pnlSchemaTable");
			this.helpTopicProvider.SetHelpFile(this.pnlSchemaTable, "");
			this.helpTopicProvider.SetHelpTopic(this.pnlSchemaTable, "");
			this.pnlSchemaTable.Name = "pnlSchemaTable";
			// 
			// grpParentTable
			// 
			this.grpParentTable.Controls.Add(this.topSplitter);
			resources.ApplyResources(this.grpParentTable, "grpParentTable");
			this.helpTopicProvider.SetHelpFile(this.grpParentTable, "");
			this.helpTopicProvider.SetHelpTopic(this.grpParentTable, "");
			this.grpParentTable.Name = "grpParentTable";
			// 
			// topSplitter
			// 
			resources.ApplyResources(this.topSplitter, "topSplitter");
			this.helpTopicProvider.SetHelpFile(this.topSplitter, "");
			this.helpTopicProvider.SetHelpTopic(this.topSplitter, "");
			this.topSplitter.Name = "topSplitter";
			this.topSplitter.Panel1.Controls.Add(this.pnlParent);
			// 
			// topSplitter.Panel2
			// 
			this.topSplitter.Panel2.Controls.Add(this.pnlParentColumns);
			this.topSplitter.SplitterPosition = 261;
			// 
			// pnlParent
			// 
			this.pnlParent.Controls.Add(this.constraintOrIndexListControl);
			this.pnlParent.Controls.Add(this.lblConstraint);
			this.pnlParent.Controls.Add(this.lblTableSchema);
			this.pnlParent.Controls.Add(this.lblTableName);
			this.pnlParent.Controls.Add(this.schemaTableControl);
			resources.ApplyResources(this.pnlParent, "pnlParent");
			this.helpTopicProvider.SetHelpFile(this.pnlParent, "");
			this.helpTopicProvider.SetHelpTopic(this.pnlParent, "");
			this.pnlParent.Name = "pnlParent";
			// 
			// constraintOrIndexListControl
			// 
			resources.ApplyResources(this.constraintOrIndexListControl, "constraintOrIndexListControl");
			this.constraintOrIndexListControl.Connection = null;
			this.constraintOrIndexListControl.ConstraintIndexName = "";
			this.constraintOrIndexListControl.ConstraintName = "";
			this.helpTopicProvider.SetHelpFile(this.constraintOrIndexListControl, "");
			this.helpTopicProvider.SetHelpTopic(this.constraintOrIndexListControl, "");
			this.constraintOrIndexListControl.Name = "constraintOrIndexListControl";
			// 
			// lblConstraint
			// 
			resources.ApplyResources(this.lblConstraint, "lblConstraint");
			this.helpTopicProvider.SetHelpFile(this.lblConstraint, "");
			this.helpTopicProvider.SetHelpTopic(this.lblConstraint, "");
			this.lblConstraint.Name = "lblConstraint";
			// 
			// lblTableSchema
			// 
			resources.ApplyResources(this.lblTableSchema, "lblTableSchema");
			this.helpTopicProvider.SetHelpFile(this.lblTableSchema, "");
			this.helpTopicProvider.SetHelpTopic(this.lblTableSchema, "");
			this.lblTableSchema.Name = "lblTableSchema";
			// 
			// lblTableName
			// 
			resources.ApplyResources(this.lblTableName, "lblTableName");
			this.helpTopicProvider.SetHelpFile(this.lblTableName, "");
			this.helpTopicProvider.SetHelpTopic(this.lblTableName, "");
			this.lblTableName.Name = "lblTableName";
			// 
			// schemaTableControl
			// 
			resources.ApplyResources(this.schemaTableControl, "schemaTableControl");
			this.helpTopicProvider.SetHelpFile(this.schemaTableControl, "");
			this.helpTopicProvider.SetHelpTopic(this.schemaTableControl, "");
			this.schemaTableControl.IncludeCGTTables = false;
			this.schemaTableControl.IncludeClones = false;
			this.schemaTableControl.IncludeMQT = false;
			this.schemaTableControl.IncludeViews = false;
			this.schemaTableControl.Name = "schemaTableControl";
			this.schemaTableControl.ObjectType = Quest.Toad.DB2.Doe.ObjectType.Table;
			this.schemaTableControl.Tag = "";
			// 
			// pnlParentColumns
			// 
			this.pnlParentColumns.Controls.Add(this.downParentColumnButton);
			this.pnlParentColumns.Controls.Add(this.upParentColumnButton);
			this.pnlParentColumns.Controls.Add(this.parentTableColumnsControl);
			resources.ApplyResources(this.pnlParentColumns, "pnlParentColumns");
			this.helpTopicProvider.SetHelpFile(this.pnlParentColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.pnlParentColumns, "");
			this.pnlParentColumns.Name = "pnlParentColumns";
			// 
			// downParentColumnButton
			// 
			resources.ApplyResources(this.downParentColumnButton, "downParentColumnButton");
			this.helpTopicProvider.SetHelpFile(this.downParentColumnButton, "");
			this.helpTopicProvider.SetHelpTopic(this.downParentColumnButton, "");
			this.downParentColumnButton.Image = global::Quest.Toad.Properties.Resources.ArrowDown16;
			this.downParentColumnButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
			this.downParentColumnButton.Name = "downParentColumnButton";
			// 
			// upParentColumnButton
			// 
			resources.ApplyResources(this.upParentColumnButton, "upParentColumnButton");
			this.helpTopicProvider.SetHelpFile(this.upParentColumnButton, "");
			this.helpTopicProvider.SetHelpTopic(this.upParentColumnButton, "");
			this.upParentColumnButton.Image = global::Quest.Toad.Properties.Resources.ArrowUp16;
			this.upParentColumnButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
			this.upParentColumnButton.Name = "upParentColumnButton";
			// 
			// parentTableColumnsControl
			// 
			resources.ApplyResources(this.parentTableColumnsControl, "parentTableColumnsControl");
			this.parentTableColumnsControl.ColumnAutoWidth = true;
			this.helpTopicProvider.SetHelpFile(this.parentTableColumnsControl, "");
			this.helpTopicProvider.SetHelpTopic(this.parentTableColumnsControl, "");
			this.parentTableColumnsControl.Name = "parentTableColumnsControl";
			// 
			// grpThisTable
			// 
			resources.ApplyResources(this.grpThisTable, "grpThisTable");
			this.helpTopicProvider.SetHelpFile(this.grpThisTable, "");
			this.helpTopicProvider.SetHelpTopic(this.grpThisTable, "");
			this.grpThisTable.Name = "grpThisTable";
			// 
			// pnlComment
			// 
			resources.ApplyResources(this.pnlComment, "pnlComment");
			this.pnlComment.Controls.Add(this.edtComment);
			this.pnlComment.Controls.Add(this.lblComment);
			this.helpTopicProvider.SetHelpFile(this.pnlComment, "");
			this.helpTopicProvider.SetHelpTopic(this.pnlComment, "");
			this.pnlComment.Name = "pnlComment";
			// 
			// edtComment
			// 
			resources.ApplyResources(this.edtComment, "edtComment");
			this.helpTopicProvider.SetHelpFile(this.edtComment, "");
			this.helpTopicProvider.SetHelpTopic(this.edtComment, "");
			this.edtComment.Name = "edtComment";
			// 
			// lblComment
			// 
			resources.ApplyResources(this.lblComment, "lblComment");
			this.helpTopicProvider.SetHelpFile(this.lblComment, "");
			this.helpTopicProvider.SetHelpTopic(this.lblComment, "");
			this.lblComment.Name = "lblComment";
			// 
			// pnlOptions
			// 
			resources.ApplyResources(this.pnlOptions, "pnlOptions");
			this.pnlOptions.Controls.Add(this.chkEnableQueryOpt);
			this.pnlOptions.Controls.Add(this.ceTrusted);
			this.pnlOptions.Controls.Add(this.chkEnforce);
			this.pnlOptions.Controls.Add(this.grpOnUpdate);
			this.pnlOptions.Controls.Add(this.grpOnDelete);
			this.helpTopicProvider.SetHelpFile(this.pnlOptions, "");
			this.helpTopicProvider.SetHelpTopic(this.pnlOptions, "");
			this.pnlOptions.Name = "pnlOptions";
			// 
			// chkEnableQueryOpt
			// 
			resources.ApplyResources(this.chkEnableQueryOpt, "chkEnableQueryOpt");
			this.helpTopicProvider.SetHelpFile(this.chkEnableQueryOpt, "");
			this.helpTopicProvider.SetHelpTopic(this.chkEnableQueryOpt, "");
			this.chkEnableQueryOpt.Name = "chkEnableQueryOpt";
			this.chkEnableQueryOpt.Properties.Caption = resources.GetString("chkEnableQueryOpt.Properties.Caption");
			// 
			// ceTrusted
			// 
			resources.ApplyResources(this.ceTrusted, "ceTrusted");
			this.helpTopicProvider.SetHelpFile(this.ceTrusted, "");
			this.helpTopicProvider.SetHelpTopic(this.ceTrusted, "");
			this.ceTrusted.Name = "ceTrusted";
			this.ceTrusted.Properties.Caption = resources.GetString("ceTrusted.Properties.Caption");
			// 
			// chkEnforce
			// 
			resources.ApplyResources(this.chkEnforce, "chkEnforce");
			this.helpTopicProvider.SetHelpFile(this.chkEnforce, "");
			this.helpTopicProvider.SetHelpTopic(this.chkEnforce, "");
			this.chkEnforce.Name = "chkEnforce";
			this.chkEnforce.Properties.Caption = resources.GetString("chkEnforce.Properties.Caption");
			// 
			// grpOnUpdate
			// 
			resources.ApplyResources(this.grpOnUpdate, "grpOnUpdate");
			this.grpOnUpdate.Controls.Add(this.rbUpdateRestrict);
			this.grpOnUpdate.Controls.Add(this.rbUpdateNoAction);
			this.helpTopicProvider.SetHelpFile(this.grpOnUpdate, "");
			this.helpTopicProvider.SetHelpTopic(this.grpOnUpdate, "");
			this.grpOnUpdate.Name = "grpOnUpdate";
			// 
			// rbUpdateRestrict
			// 
			this.helpTopicProvider.SetHelpFile(this.rbUpdateRestrict, "");
			this.helpTopicProvider.SetHelpTopic(this.rbUpdateRestrict, "");
			resources.ApplyResources(this.rbUpdateRestrict, "rbUpdateRestrict");
			this.rbUpdateRestrict.Name = "rbUpdateRestrict";
			this.rbUpdateRestrict.Properties.Caption = resources.GetString("rbUpdateRestrict.Properties.Caption");
			this.rbUpdateRestrict.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbUpdateRestrict.Properties.RadioGroupIndex = 1;
			this.rbUpdateRestrict.TabStop = false;
			// 
			// rbUpdateNoAction
			// 
			resources.ApplyResources(this.rbUpdateNoAction, "rbUpdateNoAction");
			this.helpTopicProvider.SetHelpFile(this.rbUpdateNoAction, "");
			this.helpTopicProvider.SetHelpTopic(this.rbUpdateNoAction, "");
			this.rbUpdateNoAction.Name = "rbUpdateNoAction";
			this.rbUpdateNoAction.Properties.Caption = resources.GetString("rbUpdateNoAction.Properties.Caption");
			this.rbUpdateNoAction.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbUpdateNoAction.Properties.RadioGroupIndex = 1;
			// 
			// grpOnDelete
			// 
			this.grpOnDelete.Controls.Add(this.rbDeleteSetToNull);
			this.grpOnDelete.Controls.Add(this.rbDeleteCascade);
			this.grpOnDelete.Controls.Add(this.rbDeleteRestrict);
			this.grpOnDelete.Controls.Add(this.rbDeleteNoAction);
			this.helpTopicProvider.SetHelpFile(this.grpOnDelete, "");
			this.helpTopicProvider.SetHelpTopic(this.grpOnDelete, "");
			resources.ApplyResources(this.grpOnDelete, "grpOnDelete");
			this.grpOnDelete.Name = "grpOnDelete";
			// 
			// rbDeleteSetToNull
			// 
			this.helpTopicProvider.SetHelpFile(this.rbDeleteSetToNull, "");
			this.helpTopicProvider.SetHelpTopic(this.rbDeleteSetToNull, "");
			resources.ApplyResources(this.rbDeleteSetToNull, "rbDeleteSetToNull");
			this.rbDeleteSetToNull.Name = "rbDeleteSetToNull";
			this.rbDeleteSetToNull.Properties.Caption = resources.GetString("rbDeleteSetToNull.Properties.Caption");
			this.rbDeleteSetToNull.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbDeleteSetToNull.Properties.RadioGroupIndex = 0;
			this.rbDeleteSetToNull.TabStop = false;
			// 
			// rbDeleteCascade
			// 
			this.helpTopicProvider.SetHelpFile(this.rbDeleteCascade, "");
			this.helpTopicProvider.SetHelpTopic(this.rbDeleteCascade, "");
			resources.ApplyResources(this.rbDeleteCascade, "rbDeleteCascade");
			this.rbDeleteCascade.Name = "rbDeleteCascade";
			this.rbDeleteCascade.Properties.Caption = resources.GetString("rbDeleteCascade.Properties.Caption");
			this.rbDeleteCascade.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbDeleteCascade.Properties.RadioGroupIndex = 0;
			this.rbDeleteCascade.TabStop = false;
			// 
			// rbDeleteRestrict
			// 
			this.helpTopicProvider.SetHelpFile(this.rbDeleteRestrict, "");
			this.helpTopicProvider.SetHelpTopic(this.rbDeleteRestrict, "");
			resources.ApplyResources(this.rbDeleteRestrict, "rbDeleteRestrict");
			this.rbDeleteRestrict.Name = "rbDeleteRestrict";
			this.rbDeleteRestrict.Properties.Caption = resources.GetString("rbDeleteRestrict.Properties.Caption");
			this.rbDeleteRestrict.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbDeleteRestrict.Properties.RadioGroupIndex = 0;
			this.rbDeleteRestrict.TabStop = false;
			// 
			// rbDeleteNoAction
			// 
			resources.ApplyResources(this.rbDeleteNoAction, "rbDeleteNoAction");
			this.helpTopicProvider.SetHelpFile(this.rbDeleteNoAction, "");
			this.helpTopicProvider.SetHelpTopic(this.rbDeleteNoAction, "");
			this.rbDeleteNoAction.Name = "rbDeleteNoAction";
			this.rbDeleteNoAction.Properties.Caption = resources.GetString("rbDeleteNoAction.Properties.Caption");
			this.rbDeleteNoAction.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbDeleteNoAction.Properties.RadioGroupIndex = 0;
			// 
			// panelControl1
			// 
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
			this.panelControl1.Name = "panelControl1";
			// 
			// panelControl2
			// 
			this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.panelControl2, "panelControl2");
			this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
			this.panelControl2.Name = "panelControl2";
			// 
			// ForeignKeyConstraintControl
			// 
			this.Controls.Add(this.mainSplitter);
			this.Controls.Add(this.pnlOptions);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.pnlComment);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "ForeignKeyConstraintControl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.mainSplitter)).EndInit();
			this.mainSplitter.ResumeLayout(false);
			this.pnlSchemaTable.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpParentTable)).EndInit();
			this.grpParentTable.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.topSplitter)).EndInit();
			this.topSplitter.ResumeLayout(false);
			this.pnlParent.ResumeLayout(false);
			this.pnlParent.PerformLayout();
			this.pnlParentColumns.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpThisTable)).EndInit();
			this.pnlComment.ResumeLayout(false);
			this.pnlComment.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtComment.Properties)).EndInit();
			this.pnlOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkEnableQueryOpt.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceTrusted.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkEnforce.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpOnUpdate)).EndInit();
			this.grpOnUpdate.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rbUpdateRestrict.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbUpdateNoAction.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpOnDelete)).EndInit();
			this.grpOnDelete.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rbDeleteSetToNull.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbDeleteCascade.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbDeleteRestrict.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbDeleteNoAction.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

    }
		#endregion
  }
}
