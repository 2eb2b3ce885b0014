/*
 * Lists the constraints of one table in a grid, with a single-card detail view and a text editor
 * for the focused row. ConstraintViewTrl runs the ListConstraints statement with schema and table
 * name parsed from its path. When each query finishes, it fills every row's TEXT column through
 * further lookups of constraint columns and referenced table names. Its result is wrapped in
 * ConstraintViewCache, whose invalidation also clears those per-constraint lookups. The static
 * CreateTrl, CreateControl and CreateChildTrl factories are passed to the Trl as callbacks, and
 * the Trl property's Updated subscription rebinds the grids after each refresh.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Quest.Toad.Cache;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.Toad.Oracle;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Grid;
using Quest.Toad.ActionManagement;
using DevExpress.XtraGrid.Views.Grid;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NJFLib.Controls;

namespace Quest.Toad.Oracle.Dov
{
	/// <summary>
	/// Control for showing a list of constraints.
	/// </summary>
	public sealed class TableConstraintViewControl : BaseUserImageListControl, IExtendedSimpleExtensible, ISimpleExtensible
	{
		/// <summary>
		/// Shared statement object: Init adds the two text variants to it, and CreateTrl assigns it
		/// to each new ConstraintViewTrl.
		/// </summary>
		static readonly Sql ListConstraints = new Sql(typeof(TableTrl), "ListConstraints", "List available constraints for a specific table.");
		/// <summary>
		/// Type part of the bound Trl's path, set by CreateControl; it decides whether a control
		/// can be reused and forms InvocationPoint.
		/// </summary>
		private string type;
		/// <summary>
		/// Backing field of the Trl property, which owns the Updated event subscription.
		/// </summary>
		private BaseSqlTrl trl;
		/// <summary>
		/// Recorded on mouse down and read by FollowLink on double click; Point.Empty means no
		/// click has been recorded yet.
		/// </summary>
		private Point lastClickLocation;

		/// <summary>
		/// Reads the dictionary base tables with :f1 as owner and :f2 as table name, matching the
		/// Parameters order set in CreateTrl. It decodes type# into a letter (TYPE) and a readable
		/// name (CONSTRAINT_TYPE), and splits the defer bit mask into columns; for example defer =
		/// 5 yields Deferrable, Immediate, Validated, User Name. TEXT is selected as a single space
		/// so the column exists for GetConstraintData to overwrite.
		/// </summary>
		static string sqlConstraintDba = "SELECT " +
			"      CN.NAME constraint_name, decode(c.type#, 1, 'C', 2, 'P', 3, 'U', 4, 'R', 5, 'CV', 6, 'RV', 7, 'C') type,\n" +
			"    decode(c.type#, 1, 'Check', 2, 'Primary Key', 3, 'Unique Key', \n" +
			"                    4, 'Referential Integrity', 5, 'Check Option on a View', 6, 'Read Only Option on a View', 7,'Check', '?') constraint_type, \n" +
			"             ru.name R_OWNER, rc.name R_CONSTRAINT_NAME, \n" +
			"             decode(c.type#, 5, 'Enabled', \n" +
			"                    decode(c.enabled, NULL, 'Disabled', 'Enabled')) status, \n" +
			"             decode(c.type#, 4, \n" +
			"                    decode(c.refact, 1, 'Cascade', 2, 'Set Null', 'No Action'), \n" +
			"                    NULL) delete_rule, c.condition search_condition \n" +
			"            ,decode(bitand(c.defer, 1), 1, 'Deferrable', 'Not Deferrable') deferrable \n" +
			"            ,decode(bitand(c.defer, 2), 2, 'Deferred', 'Immediate') deferred \n" +
			"            ,decode(bitand(c.defer, 4), 4, 'Validated', 'Not Validated') validated \n" +
			"            ,decode(bitand(c.defer, 8), 8, 'Generated Name', 'User Name') generated \n" +
			"            ,decode(bitand(c.defer,16),16, 'Bad', null) bad \n" +
			"            ,decode(bitand(c.defer,32),32, 'Rely', null) rely, ' ' text \n" +
			"      FROM   SYS.CDEF$ C, SYS.CON$ CN, SYS.OBJ$ O, SYS.USER$ U, \n" +
			"             SYS.CON$ RC, SYS.USER$ RU, SYS.OBJ$ RO \n" +
			"      WHERE  C.CON# = CN.CON# \n" +
			"      AND    C.OBJ# = O.OBJ# \n" +
			"      AND    O.OWNER# = U.USER# \n" +
			"      AND    C.RCON# = RC.CON#(+) \n" +
			"      AND    RC.OWNER# = RU.USER#(+) \n" +
			"      AND    C.ROBJ# = RO.OBJ#(+) \n" +
			"      AND    U.NAME = :f1\n" +
			"      AND    O.NAME = :f2 \n" +
			" order by 1";

		/// <summary>
		/// Same column aliases as the base-table variant, so the grid, cache and post-processing
		/// work with either; here TYPE and CONSTRAINT_TYPE both carry the one-letter
		/// constraint_type.
		/// </summary>
		static string sqlConstraintNonDba = "Select constraint_name, constraint_type type, constraint_type, r_owner,\n" +
			"     r_constraint_name, InitCap(status) status, InitCap(delete_rule) Delete_rule, \n" +
			"     search_condition \n" +
			"     ,InitCap(DEFERRABLE) deferrable, InitCap(DEFERRED) deferred \n" +
			"    ,InitCap(VALIDATED) validated, generated, InitCap(bad) bad \n" +
			"     ,InitCap(RELY) Rely, ' ' Text \n" +
			" from sys.ALL_CONSTRAINTS \n" +
			" where owner=:f1\n" +
			" and table_name =:f2\n" +
			" order by 1";

		public TableConstraintViewControl()
		{
			InitializeComponent();
		}

		public static void Init()
		{
			// Both variants are registered for the same version and differ only in their last tag,
			// DBA versus NONDBA.
			ListConstraints.Add(sqlConstraintDba, "Oracle", "8.1", "DBA");
			ListConstraints.Add(sqlConstraintNonDba, "Oracle", "8.1", "NONDBA");
		}

		/// <summary>
		/// Cache entry for one constraint list, created by ConstraintViewTrl.EncapsulateData.
		/// </summary>
		[Serializable]
		sealed class ConstraintViewCache : DBObjectLiveCache
		{
			public ConstraintViewCache(ITrl trl, object data)
				: base(trl, data)
			{ }

			public override void InvalidateCache(bool update)
			{
				// The starting schema is saved because the loop below overwrites parser.Schema
				// with each row's R_OWNER.
				TrlParser parser = new TrlParser(this.TrlPath);
				string schema = parser.Schema;
				parser.Extra = null;
				parser.Type = "CONSTRAINT";

				// If Data is not a DataTable, no per-constraint entries are cleared; only the base
				// entry is.
				DataTable table = Data as DataTable;
				if (table != null)
					foreach (FastRow row in table.Rows)
					{
						// Schema is restored on every pass because the previous row may have left
						// it set to a referenced owner.
						parser.Schema = schema;
						parser.DatabaseObject = row["CONSTRAINT_NAME"].ToString();
						// Columns
						parser.Extra = new string[] { "CONSTRAINTCOLUMNS" };
						// Same path shape that GetIndexColumns builds, so the cached column list
						// of this constraint is dropped.
						Cache.LiveCache.InvalidateCache(parser.Trl, update);

						parser.DatabaseObject = row["R_CONSTRAINT_NAME"].ToString();
						parser.Schema = row["R_OWNER"].ToString();
						// Only rows naming a referenced constraint and its owner have a cached
						// table-name lookup to drop.
						if (parser.Schema != null && parser.DatabaseObject != null && parser.Schema.Length > 0 && parser.DatabaseObject.Length > 0)
						{
							// Table
							parser.Extra = new string[] { "CONSTRAINTTABLENAME" };
							// Matches the path GetTableName builds for the referenced constraint.
							Cache.LiveCache.InvalidateCache(parser.Trl, update);
						}
					}
				// The list's own entry is invalidated after its dependent entries.
				base.InvalidateCache(update);
			}
		}

		/// <summary>
		/// Runs the constraint list query and then adds a TEXT description to every row.
		/// </summary>
		sealed class ConstraintViewTrl : ShowListTrl
		{
			public ConstraintViewTrl(string trl, IConnection conn, ShowTrlCallback showTrl, CreateTrlCallback createTrl)
				: base(trl, conn, showTrl, createTrl)
			{
				// Hooked in the constructor so that TEXT is rebuilt after every query, including
				// refreshes.
				QueryDone += new EventHandler(ConstraintViewTrl_QueryDone);
			}

			void ConstraintViewTrl_QueryDone(object sender, EventArgs e)
			{
				GetConstraintData();
			}

			void GetConstraintData()
			{
				foreach (FastRow row in FastTable.Rows)
				{
					string type = row["TYPE"].ToString();
					switch (type)
					{
						// The base-table variant maps type# 1 and 7 to C, so both reach this
						// branch; CONSTRAINT_TYPE is then replaced and TEXT copies the condition.
						case "C": //Check on a column or whole table
							EvaluateColumnOrTableConstraint(row);
							row["TEXT"] = row["SEARCH_CONDITION"];
							break;
						// Key constraints get their column list, for example "(ID,NAME)".
						case "P":
						case "U":
							row["TEXT"] = GetKeyColumns(row);
							break;
						// Referential rows get a "local = referenced" column mapping; letters not
						// listed here, such as CV and RV, keep the single-space TEXT from the
						// query.
						case "R":
						case "V":
						case "O":
							row["TEXT"] = GetRefKeyColumns(row);
							break;
					}
				}
			}
			/// <summary>
			/// Evauluate if the constraint is a column or a table level contraint.
			/// </summary>
			/// <param name="row"></param>
			void EvaluateColumnOrTableConstraint(FastRow row)
			{
				// get the number of columns involved with this constraint to determine what type
				// it is column or table constraint.
				FastTable table = GetIndexColumns(Parameters[0].ToString(), row["CONSTRAINT_NAME"].ToString());
				// Parameters[0] is the schema from CreateTrl. Exactly one column gives Column
				// Check; zero or several give Table Check.
				if (table.Rows.Count == 1)
				{
					row["CONSTRAINT_TYPE"] = "Column Check";
				}
				if (table.Rows.Count > 1 || table.Rows.Count == 0)
				{
					row["CONSTRAINT_TYPE"] = "Table Check";
				}
			}

			/// <summary>
			/// Returns the columns for the schema and constraint name specified.
			/// </summary>
			/// <param name="schema"></param>
			/// <param name="constraintName"></param>
			/// <returns>Returns the columns for the schema and constraint name specified.</returns>
			FastTable GetIndexColumns(string schema, string constraintName)
			{
				// Stays null unless both schema and constraint name are non-empty; otherwise the
				// parser is built from this Trl and retargeted to the CONSTRAINT/CONSTRAINTCOLUMNS
				// path.
				FastTable fastTable = null;

				if (schema != null && constraintName != null && schema.Length > 0 && constraintName.Length > 0)
				{
					TrlParser parser = new TrlParser(this);
					parser.Type = "CONSTRAINT";
					parser.Schema = schema;
					parser.DatabaseObject = constraintName;
					parser.Extra[0] = "CONSTRAINTCOLUMNS";
					TableConstraintColumnsTrl trl = new TableConstraintColumnsTrl(parser.ToString(), Connection);
					fastTable = trl.FastTable;
				}
				return fastTable;
			}
			/// <summary>
			/// Gets a table name from the constraint name.
			/// </summary>
			/// <param name="schema"></param>
			/// <param name="constraintName">Formally the referencing constraint name. Use to get the referenced table.</param>
			/// <returns>Returns null if a table name is not found or both arguments are null.</returns>
			public static string GetTableName(ITrl trl, string schema, string constraintName)
			{
				// Static so the control's FollowLink and hover handlers can call it. Returns the
				// first cell of the first row, or null when an argument is empty or no row comes
				// back.
				if (schema != null && constraintName != null && schema.Length > 0 && constraintName.Length > 0)
				{
					TrlParser parser = new TrlParser(trl);
					parser.Type = "CONSTRAINT";
					parser.Schema = schema;
					parser.DatabaseObject = constraintName;
					parser.Extra[0] = "CONSTRAINTTABLENAME";
					ConstraintTableNameTrl trl2 = new ConstraintTableNameTrl(parser.ToString(), trl.Connection);
					FastTable fastTable = trl2.FastTable;
					if (fastTable.Rows.Count > 0)
					{
						return fastTable.Rows[0][0].ToString();
					}
				}
				return null;
			}

			/// <summary>
			/// Gets key columns.
			/// </summary>
			/// <param name="row"></param>
			/// <returns></returns>
			string GetKeyColumns(FastRow row)
			{
				// Example: columns ID and NAME give "(ID,NAME)". The trailing comma is cut only
				// when braces were opened, so an empty column list returns an empty string.
				StringBuilder result = new StringBuilder();

				FastTable fastTable = GetIndexColumns(Parameters[0].ToString(), row["CONSTRAINT_NAME"].ToString());
				bool braces = fastTable.Rows.Count > 0;
				if (braces)
				{
					result.Append("(");
				}
				foreach (FastRow row2 in fastTable.Rows)
				{
					result.Append(row2["COLUMN_NAME"]?.ToString() + ",");
				}
				if (braces)
				{
					result.Length -= 1;
					result.Append(")");
				}
				return result.ToString();
			}

			/// <summary>
			/// Example: HR.EMP column DEPT_ID referencing SCOTT's DEPT.ID gives "(HR.EMP.DEPT_ID =
			/// SCOTT.DEPT.ID)"; within one schema it gives "(EMP.DEPT_ID = DEPT.ID)".
			/// </summary>
			string GetRefKeyColumns(FastRow row)
			{
				StringBuilder result = new StringBuilder();

				// column names for constraint
				FastTable columnNames = GetIndexColumns(Parameters[0].ToString(), row["CONSTRAINT_NAME"].ToString());
				string refColumnSchema = row["R_OWNER"].ToString();
				// column names for referenced constraint
				FastTable refColumnNames = GetIndexColumns(refColumnSchema, row["R_CONSTRAINT_NAME"].ToString());
				// Null here means R_OWNER or R_CONSTRAINT_NAME is empty, so the row gets empty
				// TEXT.
				if (refColumnNames == null)
				{
					return string.Empty;
				}
				string refTableName = GetTableName(this, row["R_OWNER"].ToString(), row["R_CONSTRAINT_NAME"].ToString());

				bool braces = columnNames.Rows.Count > 0;
				if (braces)
				{
					result.Append("(");
				}
				foreach (FastRow row2 in columnNames.Rows)
				{
					// Schema prefixes appear on both sides only when the referenced owner differs
					// from the listed table's schema.
					if (refColumnSchema != Parameters[0].ToString())
					{
						result.Append(Parameters[0].ToString() + ".");
					}
					result.Append(Parameters[1]?.ToString() + "." + row2["COLUMN_NAME"]?.ToString() + ",");
				}
				if (braces)
				{
					result.Length -= 1;
					result.Append(" = ");
				}
				foreach (FastRow row2 in refColumnNames.Rows)
				{
					if (refColumnSchema != Parameters[0].ToString())
					{
						result.Append(refColumnSchema + ".");
					}
					result.Append(refTableName + "." + row2["COLUMN_NAME"]?.ToString() + ",");
				}
				result.Length -= 1;
				result.Append(")");
				return result.ToString();
			}


			protected override object EncapsulateData(object data)
			{
				// Wrapping the result makes the live cache use ConstraintViewCache's cascading
				// invalidation.
				return new ConstraintViewCache(this, data);
			}
		}

		/// <summary>
		/// The Parameters order, schema then object, feeds :f1 and :f2 and the Parameters[0] and
		/// Parameters[1] reads in ConstraintViewTrl.
		/// </summary>
		public static ITrl CreateTrl(string uri, IConnection conn, string description)
		{
			ConstraintViewTrl trl = new ConstraintViewTrl(uri, conn, CreateControl, CreateChildTrl);
			trl.Name = Global.GetString("Constraints");
			trl.Sql = ListConstraints;
			trl.Description = description;
			TrlParser parser = new TrlParser(uri);
			trl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };

			return trl;
		}

		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			TableConstraintViewControl ctrl = oldControl as TableConstraintViewControl;
			TrlParser parser = new TrlParser(trl);
			// An old control is reused only when it shows the same object type; otherwise a new
			// one is built.
			if (ctrl == null || ctrl.type != parser.Type)
			{
				ctrl = new TableConstraintViewControl();
			}
			ctrl.type = parser.Type;
			// Assigning Trl binds the grids at once through TrlUpdated.
			ctrl.Trl = trl;
			return ctrl;
		}

		public static ITrl CreateChildTrl(ITrl parent, FastRow row)
		{
			TrlParser parser = new TrlParser(parent);
			// The child path is built from the parent's parts alone:
			// BaseTrl/Type/Schema/DatabaseObject.
			string trl = parser.BaseTrl + '/' + parser.Type + '/' + parser.Schema + '/' + parser.DatabaseObject;

			TableTrl tableTrl = new TableTrl(trl.ToString(), parent.Connection, string.Empty);
			return tableTrl;
		}

		/// <summary>
		/// For example, type TABLE gives "ORACLE.TABLE.CONSTRAINTS".
		/// </summary>
		public string InvocationPoint => "ORACLE." + type + ".CONSTRAINTS";

		public string ModuleName => "DatabaseBrowser";

		/// <summary>
		/// Returns 0 when the main view is not a GridView or nothing is selected.
		/// </summary>
		public int GetSelCount()
		{
			if (gridControl1.MainView is GridView)
			{
				GridView view = (GridView)gridControl1.MainView;
				int[] rows = view.GetSelectedRows();
				return rows != null ? rows.Length : 0;
			}
			else
				return 0;
		}

		/// <summary>
		/// One child Trl per selected row; with no selection, or no GridView, it returns the
		/// control's own Trl.
		/// </summary>
		public ITrl[] GetDataTrls()
		{
			if (gridControl1.MainView is GridView)
			{
				GridView view = (GridView)gridControl1.MainView;
				int[] rows = view.GetSelectedRows();
				if (rows != null && rows.Length > 0)
				{
					ITrl[] trls = new ITrl[rows.Length];
					for (int i = 0; i < rows.Length; i++)
					{
						trls[i] = CreateChildTrl(trl, ToadGridControl.GetFastRow(view, rows[i]));
					}
					return trls;
				}
			}
			return new ITrl[] { Trl };
		}

		public Control MainControl => gridControl1;

		public DevExpress.XtraBars.Bar Toolbar
		{
			get { return null; }
		}

		public DevExpress.XtraBars.PopupMenu PopupMenu => popupMenu1;

		public DevExpress.XtraBars.BarManager BarManager => barManager1;

		/// <summary>
		/// The setter detaches the old Updated handler before attaching the new one, then calls
		/// TrlUpdated so the grids reflect current data; Dispose sets it to null to detach.
		/// </summary>
		private BaseSqlTrl Trl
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
					TrlUpdated(null, null);
				}
			}
		}

		/// <summary>
		/// Recieves a messages saying the data has been updated.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TrlUpdated(object sender, EventArgs e)
		{
			// Rebinds the list, reapplies the style, and loads the detail panes for the focused
			// row.
			gridControl1.DataSource = trl.FastTable;
			UpdateSettings();
			int row = ((GridView)gridControl1.MainView).FocusedRowHandle;
			//if handle is less then zero then -1 or some value which
			//with get row handle will return a null
			if (row < 0)
				row = 0;
			FastRow selRow = GetGridViewRow(row);
			LoadCardView(selRow);
		}

		/// <summary>
		/// Loads the card view details
		/// </summary>
		/// <param name="row"></param>
		void LoadCardView(FastRow row)
		{
			// A null row leaves the card view and editor unchanged.
			if (row != null)
			{
				FastTable table = row.Table;
				if (table.Columns.Count > 0)
				{
					// The card view is filtered to the rows sharing this CONSTRAINT_NAME; an empty
					// table clears it instead.
					gridControl2.DataSource = new FastView(table, table.Columns["CONSTRAINT_NAME"], row["CONSTRAINT_NAME"].ToString());
				}
				else
					gridControl2.DataSource = null;
				editorControlConst.Editor.Text = row["TEXT"].ToString();
			}
		}
		private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Keeps the card view and text editor in step with the focused grid row.
			FastRow row = GetGridViewRow(e.FocusedRowHandle);
			LoadCardView(row);
		}

		private FastRow GetGridViewRow(int handle)
		{
			// The cast relies on InitializeComponent making gridView1 the main view.
			GridView view = (GridView)gridControl1.MainView;
			return ToadGridControl.GetFastRow(view, handle);
		}

		/// <summary>
		/// Updates the settings for the grids.
		/// </summary>
		void UpdateSettings()
		{
			// Reapplies the current global style scheme each time the data is rebound.
			GridSettings gs = GridSettings.Instance;

			// Update colors
			GridStyleSchemeManager.ApplyStyle(gs.StyleScheme, gridControl1.MainView);
		}

		private void gridView1_DoubleClick(object sender, EventArgs e)
		{
			// The double-click arguments carry no position, so FollowLink uses the location saved
			// on mouse down.
			FollowLink();
		}

		private void gridView1_MouseDown(object sender, MouseEventArgs e)
		{
			// Saved here for FollowLink to hit-test on the following double click.
			lastClickLocation = e.Location;
		}

		/// <summary>
		/// Opens the table referenced by the constraint under the last click.
		/// </summary>
		void FollowLink()
		{
			// Point.Empty means no mouse down has happened yet, so there is nothing to hit-test.
			if (lastClickLocation != Point.Empty)
			{
				GridHitInfo hitInfo = gridView1.CalcHitInfo(lastClickLocation);
				if (hitInfo != null && hitInfo.InRow)
				{
					FastRow row = GetGridViewRow(hitInfo.RowHandle);
					if (row == null)
						return;
					string refSchema = row["R_OWNER"].ToString();
					// Only rows naming a referenced constraint can resolve a table; for other rows
					// GetTableName returns null and nothing opens.
					string refTable = ConstraintViewTrl.GetTableName(Trl, refSchema, row["R_CONSTRAINT_NAME"].ToString());
					if (refTable != null)
					{
						TrlParser parser = new TrlParser(Trl);
						// Extra is cleared so the new path names the table itself and not a
						// sub-list.
						parser.Extra = null;
						parser.Type = "TABLE";
						parser.Schema = refSchema;
						parser.DatabaseObject = refTable;
						BaseGridViewControl.FollowLink(new TableTrl(parser.ToString(), Trl.Connection, string.Empty));
					}
				}
			}
		}

		/// <summary>
		/// Shows a hand cursor over rows that reference another table.
		/// </summary>
		private void gridControl1_MouseHover(object sender, EventArgs e)
		{
			// Runs the same lookup as FollowLink, so the hand cursor appears exactly where a
			// double click would open a table.
			GridHitInfo hitInfo = gridView1.CalcHitInfo(gridControl1.PointToClient(Control.MousePosition));
			if (hitInfo.InRow)
			{
				FastRow row = GetGridViewRow(hitInfo.RowHandle);
				if (row != null)
				{
					string refSchema = row["R_OWNER"].ToString();
					string refTable = ConstraintViewTrl.GetTableName(Trl, refSchema, row["R_CONSTRAINT_NAME"].ToString());
					if (refTable != null)
					{
						gridControl1.Cursor = Cursors.Hand;
						return;
					}
				}
			}
			gridControl1.Cursor = Cursors.Default;
		}

		System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Detaches the Updated handler before the base class disposes the control.
			Trl = null;
			base.Dispose(disposing);
		}
		/// <summary>
		/// Main constraint list; gridView1 is its main view and is bound to the Trl's FastTable.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraBars.BarManager barManager1;

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableConstraintViewControl));
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColC_Name = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColC_Type = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColR_Owner = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColR_C_Name = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repCheckStatus = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColDeleteRule = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColSearchCondition = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColDeferrable = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColValidated = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColGenerated = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColBad = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColRely = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
			this.pnlpanel1 = new System.Windows.Forms.Panel();
			this.editorControlConst = new Quest.Toad.Editor.EditorControl();
			this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
			this.gridControlPanel = new System.Windows.Forms.Panel();
			this.gridControl2 = new DevExpress.XtraGrid.GridControl();
			this.cardView1 = new DevExpress.XtraGrid.Views.Card.CardView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColCanDeferr = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColDef = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColVal = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColGen = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColBd = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColReli = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.collapsibleSplitter2 = new NJFLib.Controls.CollapsibleSplitter();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repCheckStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
			this.pnlpanel1.SuspendLayout();
			this.gridControlPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cardView1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl1
			// 
			resources.ApplyResources(this.gridControl1, "gridControl1");
			this.helpTopicProvider.SetHelpFile(this.gridControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.gridControl1, "");
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repCheckStatus,
            this.repositoryItemImageEdit1});
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			this.gridControl1.MouseHover += new System.EventHandler(this.gridControl1_MouseHover);
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColC_Name,
            this.gridColType,
            this.gridColC_Type,
            this.gridColR_Owner,
            this.gridColR_C_Name,
            this.gridColStatus,
            this.gridColDeleteRule,
            this.gridColSearchCondition,
            this.gridColDeferrable,
            this.gridColValidated,
            this.gridColGenerated,
            this.gridColBad,
            this.gridColRely,
            this.gridColText});
			this.globalImageListManager.SetGlobalImages(this.gridView1, null);
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
			this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
			this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
			// 
			// gridColC_Name
			// 
			resources.ApplyResources(this.gridColC_Name, "gridColC_Name");
			this.gridColC_Name.FieldName = "CONSTRAINT_NAME";
			this.gridColC_Name.Name = "gridColC_Name";
			// 
			// gridColType
			// 
			resources.ApplyResources(this.gridColType, "gridColType");
			this.gridColType.FieldName = "TYPE";
			this.gridColType.Name = "gridColType";
			// 
			// gridColC_Type
			// 
			resources.ApplyResources(this.gridColC_Type, "gridColC_Type");
			this.gridColC_Type.FieldName = "CONSTRAINT_TYPE";
			this.gridColC_Type.Name = "gridColC_Type";
			// 
			// gridColR_Owner
			// 
			resources.ApplyResources(this.gridColR_Owner, "gridColR_Owner");
			this.gridColR_Owner.FieldName = "R_OWNER";
			this.gridColR_Owner.Name = "gridColR_Owner";
			// 
			// gridColR_C_Name
			// 
			resources.ApplyResources(this.gridColR_C_Name, "gridColR_C_Name");
			this.gridColR_C_Name.FieldName = "R_CONSTRAINT_NAME";
			this.gridColR_C_Name.Name = "gridColR_C_Name";
			// 
			// gridColStatus
			// 
			resources.ApplyResources(this.gridColStatus, "gridColStatus");
			this.gridColStatus.ColumnEdit = this.repCheckStatus;
			this.gridColStatus.FieldName = "STATUS";
			this.gridColStatus.Name = "gridColStatus";
			// 
			// repCheckStatus
			// 
			resources.ApplyResources(this.repCheckStatus, "repCheckStatus");
			this.repCheckStatus.Name = "repCheckStatus";
			this.repCheckStatus.ReadOnly = true;
			this.repCheckStatus.ValueChecked = "Enabled";
			this.repCheckStatus.ValueUnchecked = "Offline";
			// 
			// gridColDeleteRule
			// 
			resources.ApplyResources(this.gridColDeleteRule, "gridColDeleteRule");
			this.gridColDeleteRule.FieldName = "DELETE_RULE";
			this.gridColDeleteRule.Name = "gridColDeleteRule";
			// 
			// gridColSearchCondition
			// 
			resources.ApplyResources(this.gridColSearchCondition, "gridColSearchCondition");
			this.gridColSearchCondition.FieldName = "SEARCH_CONDITION";
			this.gridColSearchCondition.Name = "gridColSearchCondition";
			// 
			// gridColDeferrable
			// 
			resources.ApplyResources(this.gridColDeferrable, "gridColDeferrable");
			this.gridColDeferrable.FieldName = "DEFERRABLE";
			this.gridColDeferrable.Name = "gridColDeferrable";
			// 
			// gridColValidated
			// 
			resources.ApplyResources(this.gridColValidated, "gridColValidated");
			this.gridColValidated.FieldName = "VALIDATED";
			this.gridColValidated.Name = "gridColValidated";
			// 
			// gridColGenerated
			// 
			resources.ApplyResources(this.gridColGenerated, "gridColGenerated");
			this.gridColGenerated.FieldName = "GENERATED";
			this.gridColGenerated.Name = "gridColGenerated";
			// 
			// gridColBad
			// 
			resources.ApplyResources(this.gridColBad, "gridColBad");
			this.gridColBad.FieldName = "BAD";
			this.gridColBad.Name = "gridColBad";
			// 
			// gridColRely
			// 
			resources.ApplyResources(this.gridColRely, "gridColRely");
			this.gridColRely.FieldName = "RELY";
			this.gridColRely.Name = "gridColRely";
			// 
			// gridColText
			// 
			resources.ApplyResources(this.gridColText, "gridColText");
			this.gridColText.FieldName = "TEXT";
			this.gridColText.Name = "gridColText";
			// 
			// repositoryItemImageEdit1
			// 
			resources.ApplyResources(this.repositoryItemImageEdit1, "repositoryItemImageEdit1");
			this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageEdit1.Buttons")))),
			});
			this.globalImageListManager.SetGlobalImages(this.repositoryItemImageEdit1, null);
			this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
			// 
			// barManager1
			// 
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.globalImageListManager.SetGlobalImages(this.barManager1, new string[] {
            "LargeImages",
            "Images"});
			this.barManager1.MaxItemId = 0;
			this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
			this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
			this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
			this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
			// 
			// popupMenu1
			// 
			this.popupMenu1.Manager = this.barManager1;
			this.popupMenu1.Name = "popupMenu1";
			// 
			// pnlpanel1
			// 
			this.pnlpanel1.Controls.Add(this.editorControlConst);
			this.pnlpanel1.Controls.Add(this.collapsibleSplitter1);
			this.pnlpanel1.Controls.Add(this.gridControlPanel);
			resources.ApplyResources(this.pnlpanel1, "pnlpanel1");
			this.helpTopicProvider.SetHelpFile(this.pnlpanel1, "");
			this.helpTopicProvider.SetHelpTopic(this.pnlpanel1, "");
			this.pnlpanel1.Name = "pnlpanel1";
			// 
			// editorControlConst
			// 
			this.editorControlConst.AllowDrop = true;
			resources.ApplyResources(this.editorControlConst, "editorControlConst");
			this.editorControlConst.EditorForm = null;
			this.editorControlConst.Encoding = null;
			this.helpTopicProvider.SetHelpFile(this.editorControlConst, "");
			this.helpTopicProvider.SetHelpTopic(this.editorControlConst, "");
			this.editorControlConst.HighPerformanceMode = false;
			this.editorControlConst.Name = "editorControlConst";
			this.editorControlConst.ReadOnly = false;
			// 
			// collapsibleSplitter1
			// 
			this.collapsibleSplitter1.AnimationDelay = 20;
			this.collapsibleSplitter1.AnimationStep = 20;
			this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.collapsibleSplitter1.ControlToHide = this.gridControlPanel;
			this.collapsibleSplitter1.ExpandParentForm = false;
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
			this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
			resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
			this.collapsibleSplitter1.Name = "collapsibleSplitter1";
			this.collapsibleSplitter1.TabStop = false;
			this.collapsibleSplitter1.UseAnimations = false;
			this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
			// 
			// gridControlPanel
			// 
			this.gridControlPanel.Controls.Add(this.gridControl2);
			resources.ApplyResources(this.gridControlPanel, "gridControlPanel");
			this.helpTopicProvider.SetHelpFile(this.gridControlPanel, "");
			this.helpTopicProvider.SetHelpTopic(this.gridControlPanel, "");
			this.gridControlPanel.Name = "gridControlPanel";
			// 
			// gridControl2
			// 
			resources.ApplyResources(this.gridControl2, "gridControl2");
			this.helpTopicProvider.SetHelpFile(this.gridControl2, "");
			this.helpTopicProvider.SetHelpTopic(this.gridControl2, "");
			this.gridControl2.MainView = this.cardView1;
			this.gridControl2.Name = "gridControl2";
			this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cardView1});
			// 
			// cardView1
			// 
			resources.ApplyResources(this.cardView1, "cardView1");
			this.cardView1.CardWidth = 300;
			this.cardView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColCanDeferr,
            this.gridColDef,
            this.gridColVal,
            this.gridColGen,
            this.gridColBd,
            this.gridColReli,
            this.gridColumn2});
			this.cardView1.FocusedCardTopFieldIndex = 0;
			this.globalImageListManager.SetGlobalImages(this.cardView1, null);
			this.cardView1.GridControl = this.gridControl2;
			this.cardView1.MaximumCardColumns = 1;
			this.cardView1.MaximumCardRows = 1;
			this.cardView1.Name = "cardView1";
			this.cardView1.OptionsBehavior.Editable = false;
			this.cardView1.OptionsFilter.AllowColumnMRUFilterList = false;
			this.cardView1.OptionsView.ShowCardCaption = false;
			this.cardView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.cardView1.OptionsView.ShowQuickCustomizeButton = false;
			this.cardView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
			// 
			// gridColumn1
			// 
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			this.gridColumn1.FieldName = "DELETE_RULE";
			this.gridColumn1.Name = "gridColumn1";
			// 
			// gridColCanDeferr
			// 
			resources.ApplyResources(this.gridColCanDeferr, "gridColCanDeferr");
			this.gridColCanDeferr.FieldName = "DEFERRABLE";
			this.gridColCanDeferr.Name = "gridColCanDeferr";
			// 
			// gridColDef
			// 
			resources.ApplyResources(this.gridColDef, "gridColDef");
			this.gridColDef.FieldName = "DEFERRED";
			this.gridColDef.Name = "gridColDef";
			// 
			// gridColVal
			// 
			resources.ApplyResources(this.gridColVal, "gridColVal");
			this.gridColVal.FieldName = "VALIDATED";
			this.gridColVal.Name = "gridColVal";
			// 
			// gridColGen
			// 
			resources.ApplyResources(this.gridColGen, "gridColGen");
			this.gridColGen.FieldName = "GENERATED";
			this.gridColGen.Name = "gridColGen";
			// 
			// gridColBd
			// 
			resources.ApplyResources(this.gridColBd, "gridColBd");
			this.gridColBd.FieldName = "BAD";
			this.gridColBd.Name = "gridColBd";
			// 
			// gridColReli
			// 
			resources.ApplyResources(this.gridColReli, "gridColReli");
			this.gridColReli.FieldName = "RELY";
			this.gridColReli.Name = "gridColReli";
			// 
			// gridColumn2
			// 
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			this.gridColumn2.FieldName = "CONSTRAINT_NAME";
			this.gridColumn2.Name = "gridColumn2";
			// 
			// collapsibleSplitter2
			// 
			this.collapsibleSplitter2.AnimationDelay = 20;
			this.collapsibleSplitter2.AnimationStep = 20;
			this.collapsibleSplitter2.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.collapsibleSplitter2.ControlToHide = this.pnlpanel1;
			resources.ApplyResources(this.collapsibleSplitter2, "collapsibleSplitter2");
			this.collapsibleSplitter2.ExpandParentForm = false;
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter2, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter2, "");
			this.collapsibleSplitter2.HotColor = System.Drawing.Color.Lavender;
			this.collapsibleSplitter2.Name = "collapsibleSplitter2";
			this.collapsibleSplitter2.TabStop = false;
			this.collapsibleSplitter2.UseAnimations = false;
			this.collapsibleSplitter2.VisualStyle = NJFLib.Controls.VisualStyles.XP;
			// 
			// TableConstraintViewControl
			// 
			this.Controls.Add(this.gridControl1);
			this.Controls.Add(this.collapsibleSplitter2);
			this.Controls.Add(this.pnlpanel1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "TableConstraintViewControl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repCheckStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
			this.pnlpanel1.ResumeLayout(false);
			this.gridControlPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cardView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Dock controls registered with barManager1 and added to the control's Controls
		/// collection.
		/// </summary>
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.PopupMenu popupMenu1;
		private System.Windows.Forms.Panel pnlpanel1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColC_Name;
		private DevExpress.XtraGrid.Columns.GridColumn gridColC_Type;
		private DevExpress.XtraGrid.Columns.GridColumn gridColType;
		private DevExpress.XtraGrid.Columns.GridColumn gridColR_Owner;
		private DevExpress.XtraGrid.Columns.GridColumn gridColR_C_Name;
		private DevExpress.XtraGrid.Columns.GridColumn gridColStatus;
		private DevExpress.XtraGrid.Columns.GridColumn gridColDeleteRule;
		private DevExpress.XtraGrid.Columns.GridColumn gridColSearchCondition;
		private DevExpress.XtraGrid.Columns.GridColumn gridColDeferrable;
		private DevExpress.XtraGrid.Columns.GridColumn gridColValidated;
		private DevExpress.XtraGrid.Columns.GridColumn gridColGenerated;
		private DevExpress.XtraGrid.Columns.GridColumn gridColBad;
		private DevExpress.XtraGrid.Columns.GridColumn gridColRely;
		private DevExpress.XtraGrid.Columns.GridColumn gridColText;
		/// <summary>
		/// Shows STATUS as a read-only check box, checked when the cell value is "Enabled".
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repCheckStatus;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
		private CollapsibleSplitter collapsibleSplitter1;
		/// <summary>
		/// Detail grid with one card, filtered by LoadCardView to the focused constraint.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControl2;
		private DevExpress.XtraGrid.Views.Card.CardView cardView1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColCanDeferr;
		private DevExpress.XtraGrid.Columns.GridColumn gridColDef;
		private DevExpress.XtraGrid.Columns.GridColumn gridColVal;
		private DevExpress.XtraGrid.Columns.GridColumn gridColGen;
		private DevExpress.XtraGrid.Columns.GridColumn gridColBd;
		private DevExpress.XtraGrid.Columns.GridColumn gridColReli;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private CollapsibleSplitter collapsibleSplitter2;
		/// <summary>
		/// Shows the focused row's TEXT column, loaded by LoadCardView.
		/// </summary>
		private Editor.EditorControl editorControlConst;
		private Panel gridControlPanel;
	}
}
