/*
 * Lists the triggers, constraints or views of a table, or the triggers of a view, in a grid, and
 * shows the DDL script of the focused row in a read-only editor below it. CreateControl assigns
 * the listing TRL, which subscribes TrlUpdated, and binds its FastTable to the grid. Focus and
 * sort changes call DisplayObjectScript, which picks the trigger, constraint or view path from the
 * listing's type and first Extra segment. Each path builds a TRL for the row, and DisplayScript
 * caches one DB2ScriptTrl per row in a hidden ScriptTrl column. The ScriptTrl setter subscribes to
 * that script's Updated event, so text generated in the background replaces the placeholder. The
 * static members serve as TRL factory and action callbacks.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Grid;
using Quest.Toad.Ups;
using Quest.Toad.ObjectList;
using Quest.Toad.Editor;
using Quest.Toad.Util;
using Quest.Toad.Toolbar;
using Quest.Toad.Utility;
using Quest.Toad.PlugIns;
using Quest.Toad.ExceptionHandling;
using Quest.Toad.Chart;
using Quest.Toad.Printing;
using Quest.Toad.ActionManagement;

using DB2Common = Quest.Toad.DB2.Common;
using DB2Trl = Quest.Toad.DB2.Trl;
using SqlDocument = Quest.Toad.Gui.SqlDocument;

namespace Quest.Toad.DB2.Dov
{
	/// <summary>
	/// Summary description for TableTriggerViewControl.
	/// </summary>
	public sealed partial class TableTriggerViewControl : BaseObjectViewControl, IExtendedSimpleExtensible, ISimpleExtensible, IContextSimpleExtensible
	{
		/// <summary>
		/// These three fields are set only by DisplayConstraintScript, and only for DB2 and DB2ZOS
		/// connections; for any other connection type they keep whatever the previous call stored.
		/// </summary>
		string tableSchema;
        string tableName;
        string constraintName;
		/// <summary>
		/// This is the listing TRL whose FastTable feeds the grid; assign it through Trl so the
		/// Updated subscription stays balanced.
		/// </summary>
		ShowTrl m_trl = null;
		/// <summary>
		/// This is the script TRL of the row currently shown; only its Updated event writes into
		/// the editor.
		/// </summary>
		DB2Trl.DB2ScriptTrl m_scriptTrl = null;

		
		NJFLib.Controls.CollapsibleSplitter collapsibleSplitter;
        EditorControl editorControl;

        ToadGridControl grid;

		public TableTriggerViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Focus changes are the main trigger for showing a row's script.
            grid.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(grid_FocusedRowChanged);
            grid.AllowCardView = false;
            // Do not like this, but hooking the row's focus did not solve the problem.
            grid.GridView.EndSorting += new EventHandler(GridView_EndSorting);
            // A double-click follows the object link under the cursor, and mouse movement checks
            // for a link, both against the listing TRL.
            grid.GridDoubleClick += new ToadGridControl.GridDoubleClickHandler(GridView_DoubleClick);
            grid.GridView.MouseMove += new MouseEventHandler(GridView_MouseMove);
            grid.GridView.OptionsBehavior.Editable = false;
		}

		protected override void Dispose(bool disposing)
		{
			// ClearTrls(false) drops the cached row scripts without invalidating their caches;
			// setting Trl to null unhooks TrlUpdated so the listing no longer calls into a
			// disposed control.
			if (disposing)
			{
				// Clean up trl stuff here!
				ClearTrls(false);
				Trl = null;
			}
			base.Dispose(disposing);
		}

		public ShowTrl Trl
		{
            get { return m_trl; }
            set
            {
                // The handlers are swapped only when the TRL really changes, so assigning the same
                // TRL twice never adds a second subscription.
                if (value != m_trl)
                {
                    if (m_trl != null)
                        m_trl.Updated -= new EventHandler(TrlUpdated);

                    m_trl = value;

                    if (m_trl != null)
                        m_trl.Updated += new EventHandler(TrlUpdated);
                }
            }
		}

		private DB2Trl.DB2ScriptTrl ScriptTrl
		{
            get { return m_scriptTrl; }
            set
            {
                // Replacement happens when the new value is null, the current one is null, or the
                // locations differ. A different script object with the same Location as the
                // current one is ignored, and the old object keeps its subscription.
                if (value == null || m_scriptTrl == null || value.Location != m_scriptTrl.Location)
                {
                    if (m_scriptTrl != null)
                        m_scriptTrl.Updated -= new EventHandler(db2ScriptTrl_Updated);

                    m_scriptTrl = value;
                    if (m_scriptTrl != null)
                        m_scriptTrl.Updated += new EventHandler(db2ScriptTrl_Updated);
                }
            }
		}

		/// <summary>
		/// row row to display the object script for
		/// </summary>
		private void DisplayObjectScript(int rowHandle)
		{
            // Negative handles, such as group rows, are not data rows; an empty Extra means the
            // location is not a sublist, so there is nothing to show.
            if (rowHandle < 0 || m_trl == null)
                return;

            TrlParser parser = new TrlParser(m_trl.Location);
            if (parser.Extra.Length == 0)
                return;

            // For example, a location of type TABLE with Extra[0] TRIGGERS shows a trigger script,
            // and TABLE with CONSTRAINTS shows a constraint script. Other combinations leave the
            // editor untouched.
            if ((parser.Type == "TABLE" || parser.Type == "VIEW" || parser.Type == "CGTTABLE") && parser.Extra[0] == "TRIGGERS")
                DisplayTriggerScript(rowHandle);
            else if (parser.Type == "TABLE" && parser.Extra[0] == "CONSTRAINTS")
                DisplayConstraintScript(rowHandle, m_trl);
            else if ((parser.Type == "TABLE" || parser.Type == "CGTTABLE" || parser.Type == "CLONETABLE") && parser.Extra[0] == "VIEWS")
                DisplayViewScript(rowHandle, m_trl);
        }

		/// <summary>
		/// display the script for the first selected object
		/// </summary>
		private void DisplayObjectScript()
		{
			// get selected view
            DevExpress.XtraGrid.Views.Grid.GridView view = grid.GridView as DevExpress.XtraGrid.Views.Grid.GridView;
            // CreateControl uses this overload to show the already focused row right after
            // binding.
            if (view != null && view.FocusedRowHandle >= 0)
                DisplayObjectScript(view.FocusedRowHandle);
        }

		/// <summary>
		/// Display the script for the object in the selected row
		/// </summary>
		private void DisplayTriggerScript(int focusedRowHandle)
		{
			string script = string.Empty;

			if (focusedRowHandle >= 0)
			{
                DevExpress.XtraGrid.Views.Base.ColumnView view = grid.GridView;
				// The handle is mapped to a data-source index because sorting changes which
				// visible row a handle refers to; DataSource is expected to be a FastTable.
				int index = view.GetDataSourceRowIndex(focusedRowHandle);
                FastTable table = grid.DataSource as FastTable;
                FastRow row = table.Rows[index];

				editorControl.Editor.Text = string.Empty;

				if (row != null)
				{
					// Column 0 gives the trigger name and column 1 gives the schema, as
					// CreateTriggerTrl reads them.
					ITrl triggerTrl = CreateTriggerTrl(m_trl, row);

					if (triggerTrl != null)
                        script = DisplayScript(new TrlParser(triggerTrl), row);
                }
			}

			// If no row or no trigger TRL was found, the editor is left empty.
			editorControl.Editor.Text = script;
		}

		private void DisplayViewScript(int focusedRowHandle, ITrl trl)
		{
			string script = string.Empty;

			if (focusedRowHandle >= 0)
			{
                DevExpress.XtraGrid.Views.Base.ColumnView view = grid.GridView;
				int index = view.GetDataSourceRowIndex(focusedRowHandle);
                FastTable table = grid.DataSource as FastTable;
                FastRow row = table.Rows[index];

				if (row != null)
				{
					string strSchema = row["SCHEMA"].ToString();
					string strTableName = row["NAME"].ToString();
					// TrimEnd strips trailing padding so the comparisons below can match. "View"
					// maps to VIEW and "MQ Table" to MQTABLE. Any other type keeps the parent's
					// TRL type and only clears the editor, and a script is still looked up.
					string strTableType = row["TYPE"].ToString().TrimEnd();

					TrlParser tp = new TrlParser(trl);
					if (strTableType == "View")
                        tp.Type = "VIEW";
                    else if (strTableType == "MQ Table")
                        tp.Type = "MQTABLE";
                    else
                        editorControl.Editor.Text = string.Empty;

					tp.DatabaseObject = strTableName;
					tp.Schema = strSchema;

					script = DisplayScript(tp, row);
                }
			}

			editorControl.Editor.Text = script;
        }
		private void DisplayConstraintScript(int focusedRowHandle, ITrl trl)
		{
			string script = string.Empty;
			
			if (focusedRowHandle >= 0)
			{
                DevExpress.XtraGrid.Views.Base.ColumnView view = grid.GridView;
				int index = view.GetDataSourceRowIndex(focusedRowHandle);
                FastTable table = grid.DataSource as FastTable;
                FastRow row = table.Rows[index];

				if (row != null)
				{
                    // The constraint listing uses different column names per platform: TABSCHEMA,
                    // TABNAME and CONSTNAME on DB2, and TABLEOWNER, TABLENAME and NAME on DB2ZOS.
                    if (trl.Connection.Type == "DB2")
                    {
                        tableSchema = row["TABSCHEMA"].ToString();
                        tableName = row["TABNAME"].ToString();
                        constraintName = row["CONSTNAME"].ToString();
                    }
                    else if (trl.Connection.Type == "DB2ZOS")
                    {
                        tableSchema = row["TABLEOWNER"].ToString();
                        tableName = row["TABLENAME"].ToString();
                        constraintName = row["NAME"].ToString();
                    }

                    string type, trlType;
					// For example, TYPE "Foreign Key" gives type "F" and trlType "KEYFOREIGN".
					// Extra then carries the owning table name and that one-letter code.
					type = GetConstraintType(row["TYPE"].ToString(), out trlType);

                    TrlParser tp = new TrlParser(trl);
					tp.Type = trlType;
					tp.Schema = tableSchema;
					tp.DatabaseObject = constraintName;
                    tp.Extra = new string[] { tableName, type };

					script = DisplayScript(tp, row);
                }
			}

			editorControl.Editor.Text = script;
		}

		/// <summary>
		/// Return the constraint type
		/// </summary>
		static string GetConstraintType(string description, out string trlType)
		{
			string type = string.Empty;

			trlType = string.Empty;
			switch (description)
			{
				case "Primary Key":
				case "P": type = "P"; trlType = "KEYPRIMARY"; break;
				case "Foreign Key":
				case "F": type = "F"; trlType = "KEYFOREIGN"; break;
				case "Unique" :
				case "U": type = "U"; trlType = "KEYUNIQUE"; break;
				case "Check" :
				case "K": type = "K"; trlType = "CHECK"; break;
			}
			return type;
		}

		/// <summary>
		/// A row's script TRL is created once and stored back into the row, so moving focus back to
		/// the row reuses it. This happens only when TrlUpdated has added the ScriptTrl column;
		/// without that column nothing is cached and an empty string is returned.
		/// </summary>
		private string DisplayScript(TrlParser parser, FastRow row)
		{
            var table = row.Table;

            string ddlScript = string.Empty;
            DB2Trl.DB2ScriptTrl scriptTrl = null;
            if (table.Columns.Contains("ScriptTrl"))
            {
                scriptTrl = (DB2Trl.DB2ScriptTrl)row["ScriptTrl"];
                if (scriptTrl == null)
                    scriptTrl = new DB2Trl.DB2ScriptTrl(string.Concat(parser, "/SCRIPT"), Trl.Connection);

                // With background processing, Script can still be null when it is read below; the
                // placeholder line is shown until db2ScriptTrl_Updated supplies the text.
                scriptTrl.BackgroundProcessing = true;

                row["ScriptTrl"] = scriptTrl;
            }

            // This is assigned even when the value is null, so a late update from the previously
            // shown row's script cannot overwrite the editor.
            ScriptTrl = scriptTrl;
            if (scriptTrl != null)
            {
                ddlScript = scriptTrl.Script;
                if (ddlScript == null)
                    ddlScript = "-- " + DB2Common.GlobalString.GeneratingScriptinBackground;
            }

            return ddlScript;
        }

		private void TrlUpdated(object sender, EventArgs e)
		{
			// Once the listing has finished processing, the cached row scripts are dropped and
			// their caches invalidated so they regenerate.
			if (!m_trl.Processing)
				ClearTrls(true);

            FastTable table = m_trl.FastTable;
			// The hidden column is added once, and only when the table has rows; pending row
			// changes are accepted before the table's columns are changed.
			if (table.Rows.Count > 0 && !table.Columns.Contains("ScriptTrl"))
			{
                table.AcceptChanges();
				table.Columns.Add(new FastColumn("ScriptTrl", typeof(DB2Trl.DB2ScriptTrl)));
                FastUtil.HideColumn(table, "ScriptTrl");
			}

			// Rebinding refreshes the grid with the updated table.
			grid.DataSource = table;
		}

		private void ClearTrls(bool invalidate)
		{
			// The current script subscription is released before the cached entries are cleared.
			ScriptTrl = null;

			int columnIndex;
            if (grid.DataSource is FastTable table && (columnIndex = table.Columns.IndexOf("ScriptTrl")) >= 0)
			{
				foreach (FastRow row in table.Rows)
				{
					// With invalidate set, each cached script also gets its cache invalidated
					// before its entry is nulled; without it the entries are just dropped.
					if (invalidate && row[columnIndex] is DB2Trl.DB2ScriptTrl scriptTrl)
                    {
                        scriptTrl.InvalidateCache();
                    }

                    row[columnIndex] = null;
				}
			}
		}
	
		private void db2ScriptTrl_Updated(Object sender, EventArgs e)
		{
			// The sender is ignored; the text is taken from whichever script is current, which
			// DisplayScript keeps in step with the displayed row.
			if (ScriptTrl != null)
                editorControl.Editor.Text = ScriptTrl.Script;
		}


		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			// An existing control of this type is reused. Its old script subscription and editor
			// text are reset before it is bound to the new listing.
			TableTriggerViewControl ctrl = oldControl as TableTriggerViewControl;
			if (ctrl == null)
				ctrl = new TableTriggerViewControl();

            ctrl.ScriptTrl = null;
            ctrl.editorControl.Editor.Text = string.Empty;

			// This overrides the ColumnAutoWidth value that InitializeComponent sets.
			ctrl.grid.ColumnAutoWidth = false;
			// Trl is assigned before binding so later Updated events reach TrlUpdated.
			ctrl.Trl = trl;
            ctrl.grid.DataSource = trl.FastTable;
			ctrl.DisplayObjectScript();

			return ctrl;
		}

        #region TrlScheme Callbacks

        /// <summary>
        /// trl factory implementation
        /// </summary>
        public static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            // The child location is the parent location plus the encoded value of the row's first
            // column.
            return new BaseTrl(parent.Location + "/" + TrlParser.Encode(row[0].ToString()), parent.Connection);
        }

        /// <summary>
        /// trl factory implementation
        /// </summary>
        public static ITrl CreateConstraintTrl(ITrl parent, FastRow row)
        {
            // The parent location names the table, which moves into Extra, while the row's first
            // column, the constraint name, becomes the DatabaseObject. For example, constraint C
            // of type "P" on table T gives type KEYPRIMARY, object C and Extra [T, P].
            TrlParser tp = new TrlParser(parent.Location);
   
            string schema = string.Empty;
            if (parent.Connection.Type == "DB2")
                schema = row["TABSCHEMA"].ToString();
            else if (parent.Connection.Type == "DB2ZOS")
                schema = row["TABLEOWNER"].ToString();
			string database = row[0].ToString();
			string table = tp.DatabaseObject;

            // GetConstraintType returns the one-letter code, and its out parameter (here desc)
            // receives the TRL type name.
            string desc, type = GetConstraintType(row["TYPE"].ToString(), out desc);
            tp.Type = desc;
            tp.Schema = schema;
            tp.DatabaseObject = database;
            tp.Extra = new string[] { table, type };

            string trl = tp.ToString();
            return new DB2Trl.Constraint.ConstraintTrl(trl, parent.Connection);
        }
        
        /// <summary>
        /// trl factory implementation
        /// </summary>
        public static ITrl CreateTriggerTrl(ITrl parent, FastRow row)
        {
            TrlParser tp = new TrlParser(parent.Location);

            string database = row[0].ToString();
            string schema = row[1].ToString();

            tp.Type = "TRIGGER";
            tp.DatabaseObject = database;
            tp.Schema = schema;
            // Extra is cleared so that sublist segments of the parent location, such as TRIGGERS,
            // do not become part of the trigger's TRL.
            if (tp.Extra != null)
                tp.Extra = null;
            string trl = tp.ToString();
            return new DB2Trl.Trigger.TriggerTrl(trl, parent.Connection);
        }

        /// <summary>
        /// trl factory implementation
        /// </summary>
        public static ITrl CreateViewTrl(ITrl parent, FastRow row)
        {
            TrlParser tp = new TrlParser(parent.Location);

            string database = row[0].ToString();

			// Only the type and name are replaced; the schema stays the parent's.
			tp.Type = "VIEW";
            tp.DatabaseObject = database;
            if (tp.Extra != null)
                tp.Extra = null;
            string trl = tp.ToString();
            return new DB2Trl.View.ViewTrl(trl, parent.Connection);
        }

        /// <summary>
        /// called when tools is switching to source via sql tabs (without copying).
        /// </summary>
        public static void OpenScriptInSQLEditor(Object sender, ITrl[] trls)
        {
            TableTriggerViewControl ctrl = sender as TableTriggerViewControl;
            // The shown script is handed to a new SQL document. Nothing happens when the sender is
            // not this control or the editor is empty, and the trls argument is not used.
            if (ctrl != null && ctrl.editorControl.Editor.Text.Length != 0)
            {
                string script = ctrl.editorControl.Editor.Text;
                SqlDocument doc = SqlDocument.NewSqlDocument();
                doc.ReceiveSql(script);
            }
        }

        #endregion


        #region code to sync scripter and grid
        void grid_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (e.FocusedRowHandle >= 0)
            {
                DisplayObjectScript(e.FocusedRowHandle);
            }
        }

        void GridView_EndSorting(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // Sorting can change which data row sits at the focused handle, so the script is
            // re-read for that handle.
            if (view != null && view.FocusedRowHandle >= 0)
            {
                DisplayObjectScript(view.FocusedRowHandle);
            }
        }

        #endregion

        #region code in this region is to process various events coming from grid
        private void GridView_DoubleClick(Object sender, ToadGridControl.GridDoubleClickArgs e)
        {
            FollowObjectLink(grid, m_trl);
        }

        private void GridView_MouseMove(Object sender, MouseEventArgs e)
        {
            CheckObjectLink(grid, m_trl);
        }
        #endregion

        #region IExtendedSimpleExtensible Members

        public DevExpress.XtraBars.Bar Toolbar
        {
            get
            {
                return null;
            }
        }

        public DevExpress.XtraBars.PopupMenu PopupMenu
        {
            get
            {
                return grid.PopupMenu;
            }
        }

        public DevExpress.XtraBars.BarManager BarManager
        {
            get
            {
                return grid.BarManager;
            }
        }

        public string InvocationPoint
        {
            get
            {
                TrlParser parser = new TrlParser(m_trl);
                if (parser.Extra != null && parser.Extra.Length > 0)
                    return "DB2." + parser.Type + "." + parser.Extra[0];

                return "DB2." + parser.Type;
            }
        }

        public string ModuleName
        {
            get
            {
                return "DatabaseBrowser";
            }
        }

        public int GetSelCount()
        {
            // Views other than a GridView report no selection.
            if (grid.GridView is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)grid.GridView;
                int[] selRows = gridView.GetSelectedRows();

                return selRows == null ? 0 : selRows.Length;
            }

            return 0;
        }

        public ITrl[] GetDataTrls()
        {
            if (grid.GridView is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)grid.GridView;
                int[] selRows = gridView.GetSelectedRows();
                if (selRows == null)
                    return null;
                
                ArrayList trls = new ArrayList();
                foreach (int idx in selRows)
                {
                    // Each selected handle is turned into its FastRow and passed to the listing's
                    // own TRL callback; null results are skipped. m_trl is cast to ShowListTrl
                    // here.
                    FastRow fRow = ToadGridControl.GetFastRow(gridView, idx);
                    ITrl trl = ((ShowListTrl)m_trl).CreateTrlCallback(m_trl, fRow);
                    if (trl != null)
                        trls.Add(trl);
                }

                return (ITrl[])trls.ToArray(typeof(ITrl));
            }

            return null;
        }

        public Control MainControl
        {
            get
            {
                return grid.GridControl;
            }
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one wires no grid events, so focus changes do
        /// not update the editor.
        /// </summary>
        public TableTriggerViewControl(bool simple)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public ActiproSoftware.SyntaxEditor.SyntaxEditor Editor
        {
            get
            {
                return editorControl.Editor;
            }
        }

        public ToadGridControl GridControl
        {
            get
            {
                return grid;
            }
        }

        public ITrl GetContextTrl()
        {
            TrlParser parser = new TrlParser(m_trl);
            // Dropping Extra yields the listed object's own TRL, such as the table rather than its
            // trigger list.
            parser.Extra = null;
            ITrl trl = TrlScheme.CreateTrl(parser.Trl, m_trl.Connection);

            return trl;
        }

        #endregion
	}
}
