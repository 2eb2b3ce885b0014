/*
 * Shows a grid of SQL statements from a package or plan TRL, with the focused row's statement text
 * in an editor and its access plan on a second tab. Two TRLs drive it. Trl fills the grid through
 * TrlUpdated. PropertyTrl supplies the requester, explain schema, object name, version and bind
 * time, which PropertyTrlUpdated stores for the explain call. A focus change copies the memo
 * column text and the STMTNO/SECTNO values into fields, and explain runs only when the explain tab
 * is selected and properties have loaded. The static handlers reach a control through its
 * UIActionEntry to launch the optimizer or to swap the grid to an explainable-only copy.
 */
using System;
using System.Linq;
using System.Text;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.DB2.Explain;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.SQLOptimizer;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.DB2.Trl.Plan;
using Quest.Toad.Db;
using Quest.Toad.ExplainPlan;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.QP5;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Dov
{
	/// <summary>
	/// Shows the SQL statements of a package or plan with their text and explain plan.
	/// </summary>
	public sealed class PackageViewControl : BaseUserControl, IExtendedSimpleExtensible
	{
		#region TablesView Control

		private ToadGridControl				grid;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Name of the column whose text goes to the editor and is parsed or optimized; when it
		/// names no column of the current table, the editor is emptied and the statement and
		/// section numbers are left unchanged.
		/// </summary>
		private string						memoColumn;
		private DevExpress.XtraEditors.GroupControl groupBox;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageSQL;
		private System.Windows.Forms.TabPage tabPageExplain;
		private Quest.Toad.Editor.EditorControl editorControl;
		private Quest.Toad.ExplainPlan.ExplainPlanControl explainPlanControl;

		#endregion

		public PackageViewControl() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();			

			// Every focus move in the grid refreshes the editor text and, when possible, the
			// explain plan.
			grid.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grid_FocusedRowChanged);

			// Overrides the AllowCardView = true that InitializeComponent sets.
			grid.AllowCardView = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Going through the setters with null unhooks the Updated handlers, so the TRLs
				// stop calling into this control once it is disposed.
				PropertyTrl = null;
				Trl = null;
			}
			base.Dispose( disposing );
		}

		#region properties

		/// <summary>
		/// Statement and section numbers of the focused row, read from the STMTNO and SECTNO
		/// columns and sent as extra explain values.
		/// </summary>
		private string m_StmtNo = string.Empty;
		private string m_SectNo = string.Empty;

		// properties needed for explain plan
		private string m_Type = string.Empty;
		/// <summary>
		/// Filled through the trimming setters, mainly by PropertyTrlUpdated, and passed in a fixed
		/// order inside the extra-value array of displayExplainStatements.
		/// </summary>
		private string m_Requester = string.Empty;
		private string m_ExplainSchema = string.Empty;
		private string m_ObjectSchema = string.Empty;
		private string m_ObjectName = string.Empty;
		private string m_ExplainTimeFrom = string.Empty;
		private string m_ExplainTimeUntil = string.Empty;
		private string m_ObjectVersion = string.Empty;
        

		#endregion

		#region event handlers

		private BaseSqlTrl trl = null;
		/// <summary>
		/// Rebinds the grid to the TRL's table on each update; only when a SHOTTEXT column exists
		/// is it widened and the editor refreshed, otherwise the editor keeps its previous text.
		/// </summary>
		private void TrlUpdated(object sender, System.EventArgs e)
		{
			// Data refreshed.
			Grid.DataSource = trl.FastTable;
			// Widen the text column when it is present
			DevExpress.XtraGrid.Columns.GridColumn textColumn = grid.GridView.Columns["SHOTTEXT"];
			if (textColumn != null)
			{
				textColumn.Width = 800;
				updateMemoAndExplain(grid.GridView.FocusedRowHandle);
			}
		}

		private BaseSqlTrl			propertyTrl = null;
		/// <summary>
		/// propertyUpdated becomes true after the first usable property load and is reset whenever
		/// PropertyTrl changes; explain waits for it, and explainPlanIncluded decides whether extra
		/// values are sent.
		/// </summary>
		private bool				propertyUpdated = false;
		private bool				explainPlanIncluded = false;

		private void PropertyTrlUpdated(object sender, System.EventArgs e)
		{
			FastTable property = propertyTrl.FastTable;
			// A missing or empty property table returns early, leaving propertyUpdated false so
			// explain stays off.
			if (property == null || property.Rows.Count == 0)
			{
				return;
			}
			// Only package and plan property TRLs are read; any other type returns without marking
			// properties as loaded.
			PackagePropertyTrl packageProperty = propertyTrl as PackagePropertyTrl;
			PlanPropertyTrl planProperty = propertyTrl as PlanPropertyTrl;
			DateTime bindTime;
			if ( packageProperty != null )
			{
				Type = "Package";
				Requester = packageProperty.Requester;
				ExplainSchema = packageProperty.ExplainSchema;
				ObjectSchema = packageProperty.Parser.Schema;
				ObjectName = packageProperty.Parser.DatabaseObject;
				bindTime = packageProperty.LastBindTime;
				ObjectVersion = packageProperty.PackageVersion;
				explainPlanIncluded = packageProperty.Explain;
			}
			else if ( planProperty != null )
			{
				Type = "Plan";
				Requester = planProperty.Requester;
				ExplainSchema = planProperty.ExplainSchema;
				ObjectSchema = planProperty.PlanSchema;
				ObjectName = planProperty.PlanName;
				bindTime = planProperty.LastBindTime;
				ObjectVersion = planProperty.PlanVersion;
				explainPlanIncluded = planProperty.Explain;
			}
			else
				return;
			// Each date part is padded to two digits, so month 3 becomes 03; the From value ends
			// in .000000 and the Until value in .999999, so the pair covers the whole second of
			// the last bind.
			this.ExplainTimeFrom = string.Format("{0}-{1,0:00}-{2,0:00}-{3,0:00}.{4,0:00}.{5,0:00}.000000",
				bindTime.Year, bindTime.Month, bindTime.Day, bindTime.Hour, bindTime.Minute, bindTime.Second);
			this.ExplainTimeUntil = string.Format("{0}-{1,0:00}-{2,0:00}-{3,0:00}.{4,0:00}.{5,0:00}.999999",
				bindTime.Year, bindTime.Month, bindTime.Day, bindTime.Hour, bindTime.Minute, bindTime.Second);

			// propertyUpdated is tested before it is set, so only the first load explains at once
			// while the explain tab is showing; later reloads just refresh the fields.
			if ( tabControl.SelectedIndex == 1 && !this.propertyUpdated )
				this.displayExplainStatements();

			propertyUpdated = true;
		}

		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fires on every tab switch, but displayExplainStatements acts only when the explain
			// tab is selected.
			displayExplainStatements();
		}

		private void grid_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			updateMemoAndExplain(e.FocusedRowHandle);
		}

		/// <summary>
		/// Designer layout. tabPageSQL is added before tabPageExplain, so the explain tab has index
		/// 1, the value that the SelectedIndex checks elsewhere depend on.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageViewControl));
            this.grid = new Quest.Toad.Grid.ToadGridControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBox = new DevExpress.XtraEditors.GroupControl();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageSQL = new System.Windows.Forms.TabPage();
            this.editorControl = new Quest.Toad.Editor.EditorControl();
            this.tabPageExplain = new System.Windows.Forms.TabPage();
            this.explainPlanControl = new Quest.Toad.ExplainPlan.ExplainPlanControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.groupBox.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageSQL.SuspendLayout();
            this.tabPageExplain.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowCardView = true;
            this.grid.AllowCompare = false;
            this.grid.AllowDeleteRow = true;
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.Yes;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.Yes;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.No;
            this.grid.AllowInsertRow = true;
            this.grid.AllowOpenAsChart = false;
            this.grid.AllowOpenInPivotGrid = false;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowOpenInTableBrowser = true;
            this.grid.AllowPreview = false;
            this.grid.AllowSaveToXSD = false;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.Yes;
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Yes;
            this.grid.AutoPopulateColumns = true;
            this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.grid.ColumnAutoWidth = false;
            this.grid.ColumnHints = false;
            this.grid.CommitButtonBatchPanel = Quest.Toad.Grid.SettingOverride.No;
            this.grid.Connection = null;
            this.grid.DataSource = null;
            this.grid.DisposeOldSource = false;
            resources.ApplyResources(this.grid, "grid");
            this.grid.Editable = false;
            this.grid.ForceReadAll = false;
            this.grid.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Name = "grid";
            this.grid.ShowBatchPanel = Quest.Toad.Grid.SettingOverride.No;
            this.grid.ShowContextMenu = true;
            this.grid.ShowLineNumbers = false;
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.No;
            this.grid.ShowNavigatorPanelEditButtons = true;
            this.grid.ShowNotNullIndicator = false;
            this.grid.ShowPreview = false;
            this.grid.ShowRowState = false;
            this.toolTip.SetSuperTip(this.grid, null);
            this.grid.UseEmbeddedNavigator = false;
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.helpTopicProvider.SetHelpFile(this.splitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter1, "");
            this.splitter1.Name = "splitter1";
            this.toolTip.SetSuperTip(this.splitter1, null);
            this.splitter1.TabStop = false;
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.tabControl);
            resources.ApplyResources(this.groupBox, "groupBox");
            this.helpTopicProvider.SetHelpFile(this.groupBox, "");
            this.helpTopicProvider.SetHelpTopic(this.groupBox, "");
            this.groupBox.Name = "groupBox";
            this.toolTip.SetSuperTip(this.groupBox, null);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageSQL);
            this.tabControl.Controls.Add(this.tabPageExplain);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.helpTopicProvider.SetHelpFile(this.tabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.tabControl, "");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.toolTip.SetSuperTip(this.tabControl, null);
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageSQL
            // 
            this.tabPageSQL.Controls.Add(this.editorControl);
            this.helpTopicProvider.SetHelpFile(this.tabPageSQL, "");
            this.helpTopicProvider.SetHelpTopic(this.tabPageSQL, "");
            resources.ApplyResources(this.tabPageSQL, "tabPageSQL");
            this.tabPageSQL.Name = "tabPageSQL";
            this.toolTip.SetSuperTip(this.tabPageSQL, null);
            this.tabPageSQL.UseVisualStyleBackColor = true;
            // 
            // editorControl
            // 
            this.editorControl.AllowBreakpoints = false;
            this.editorControl.AllowDrop = true;
            resources.ApplyResources(this.editorControl, "editorControl");
            this.editorControl.EditorForm = null;
            this.editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.editorControl, "");
            this.editorControl.Name = "editorControl";
            this.editorControl.ReadOnly = false;
            this.toolTip.SetSuperTip(this.editorControl, null);
            // 
            // tabPageExplain
            // 
            this.tabPageExplain.Controls.Add(this.explainPlanControl);
            this.helpTopicProvider.SetHelpFile(this.tabPageExplain, "");
            this.helpTopicProvider.SetHelpTopic(this.tabPageExplain, "");
            resources.ApplyResources(this.tabPageExplain, "tabPageExplain");
            this.tabPageExplain.Name = "tabPageExplain";
            this.toolTip.SetSuperTip(this.tabPageExplain, null);
            this.tabPageExplain.UseVisualStyleBackColor = true;
            // 
            // explainPlanControl
            // 
            resources.ApplyResources(this.explainPlanControl, "explainPlanControl");
            this.helpTopicProvider.SetHelpFile(this.explainPlanControl, "");
            this.helpTopicProvider.SetHelpTopic(this.explainPlanControl, "");
            this.explainPlanControl.Name = "explainPlanControl";
            this.toolTip.SetSuperTip(this.explainPlanControl, null);
            // 
            // PackageViewControl
            // 
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.grid);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PackageViewControl";
            resources.ApplyResources(this, "$this");
            this.toolTip.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageSQL.ResumeLayout(false);
            this.tabPageExplain.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region specific functions

		/// <summary>
		/// Negative handles, which include having no focused row, leave the text empty.
		/// GetDataSourceRowIndex maps the visible row handle to the row index in the bound table.
		/// </summary>
		private void updateMemoAndExplain(int focusedRowHandle)
		{
			int index = -1;
			string memoText = string.Empty;
			if (focusedRowHandle >= 0)
			{
				ColumnView view = grid.GridView;
				// The grid source may be the filtered copy made by ToggleExplainableOnly, so rows
				// are read from whatever table is currently bound.
				FastTable source = grid.DataSource as FastTable;
				int sourceIndex = view.GetDataSourceRowIndex(focusedRowHandle);
				if (source != null && sourceIndex >= 0)
				{
					FastRow row = source.Rows[sourceIndex];
					if ((index = source.Columns.IndexOf(memoColumn)) >= 0)
					{
						memoText = row[index].ToString();
						// Assumes STMTNO and SECTNO exist in any table that has the memo column.
						m_StmtNo = row["STMTNO"].ToString();
						m_SectNo = row["SECTNO"].ToString();
					}
				}
			}
			// Empty text clears the explain control instead of explaining an empty statement.
			if ((editorControl.Editor.Text = memoText).Length > 0)
				this.displayExplainStatements();
			else
                explainPlanControl.Clear();
		}

		private void displayExplainStatements()
		{
			// The explain tab must be selected and properties loaded; otherwise nothing is
			// explained and the existing plan stays as it is.
			if ( tabControl.SelectedIndex == 1 && propertyUpdated )
			{
				string[] extraValue = null;
				if ( explainPlanIncluded )
				{
					// Extra values are sent only when the property TRL reports explain data;
					// otherwise null is passed and only the statement text and requester are used.
					extraValue = new string[] { m_Requester, m_Type, m_ExplainSchema, m_ObjectSchema, m_ObjectName, m_ExplainTimeFrom, m_ExplainTimeUntil, m_StmtNo, m_SectNo, m_ObjectVersion };
				}
				explainPlanControl.Explain(Global.CurrentConnection, editorControl.Editor.Text, m_Requester, extraValue);
			}
		}
		
		#endregion

		/// <summary>
		/// Sets the content of the memo
		/// </summary>
		public void RefreshMemo(string text)
		{
			// Sets the editor text only; it does not trigger an explain.
			editorControl.Editor.Text = text;
		}

		#region Public properties

		public string Type
		{
			// The value is trimmed, so callers must pass a non-null string; this holds for all the
			// string setters below.
			set { m_Type = value.Trim(); }
		}

		public string Requester
		{
			set { m_Requester = value.Trim(); }
		}

		/// <summary>
		/// General interface for informing control which TRL to display
		/// </summary>
		public BaseSqlTrl Trl
		{
			set
			{
				// Assigning the same instance does nothing. A TRL that is not a package or plan
				// SQL TRL is ignored, and the current one stays bound. The old handler is removed
				// before the new one is attached.
				if (trl != value)
				{
					if (value == null || value is PackageSQLTrl || value is PlanSQLTrl )
					{
						if (trl != null)
							trl.Updated -= TrlUpdated;
						trl = value;
						if (trl != null)
						{
							trl.Updated += TrlUpdated;
							// Trl may already have data, so we can display it
							Grid.DataSource = trl.FastTable;
						}
					}
				}
			}
		}

		/// <summary>
		/// Special interface for the properties for display of explain plan
		/// </summary>
		public BaseSqlTrl PropertyTrl
		{
			set
			{
				// A new property TRL resets propertyUpdated and calls the handler at once with
				// null arguments, so data it already holds is applied without waiting for an
				// update.
				if (propertyTrl != value)
				{
					if (value == null || value is PackagePropertyTrl || value is PlanPropertyTrl )
					{
						if (propertyTrl != null)
							propertyTrl.Updated -= PropertyTrlUpdated;
						propertyTrl = value;
						propertyUpdated = false;
						if (propertyTrl != null)
						{
							propertyTrl.Updated += PropertyTrlUpdated;
							// Property may already have data from the property cache,
							// so we can display it
							PropertyTrlUpdated(null, null);
						}
					}
				}
			}
		}

		public string ExplainSchema
		{
			set { m_ExplainSchema = value.Trim(); }
		}

		public string ObjectSchema
		{
			set { m_ObjectSchema = value.Trim(); }
		}

		public string ObjectName
		{
			set { m_ObjectName = value.Trim(); }
		}

		public string ExplainTimeFrom
		{
			set { m_ExplainTimeFrom = value.Trim(); }
		}

		public string ExplainTimeUntil
		{
			set { m_ExplainTimeUntil = value.Trim(); }
		}

		public string ObjectVersion
		{
			set { m_ObjectVersion = value.Trim(); }
		}

		public string MemoColumn
		{
			get
			{
				return memoColumn;
			}
			set
			{
				memoColumn = value;
			}
		}

		/// <summary>
		/// Read-only access to the grid so hosts can set data sources and options.
		/// </summary>
		public ToadGridControl Grid
		{
			get
			{
				return grid;
			}
		}

		/// <summary>
		/// Caption of the group box that holds the SQL and explain tabs.
		/// </summary>
		public string MemoCaption
		{
			get
			{
				return groupBox.Text;
			}
			set
			{
				groupBox.Text = value;
			}
		}

		#endregion

        /// <summary>
        /// Indicates that the SQL list in the package or plan view is filtered to only containing SQL statements that can have their access plans determined.
        /// </summary>
        public bool ExplainableQueriesFilterEnabled { get; set; }
        
        #region Documentizer API

        /// <summary>
        /// Gets the grid toolbar.
        /// </summary>
        /// <value>The toolbar.</value>
        public Bar Toolbar
        {
            get
            {
                // No toolbar of its own; hosts get null.
                return null;
            }
        }

        /// <summary>
        /// Gets the grid context submenu.
        /// </summary>
        /// <value>The main popup menu.</value>
        public PopupMenu PopupMenu
        {
            get
            {
                // The grid's context menu serves as this view's popup menu.
                return grid.PopupMenu;
            }
        }

        public BarManager BarManager
        {
            get
            {
                return null;
            }
        }

        public string InvocationPoint
        {
            get
            {
                // Constant identifier returned to the action framework.
                return "DB2.PACKAGE.SQL";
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
            // Reports one selection whatever number of grid rows are selected.
            return 1;
        }

        public ITrl[] GetDataTrls()
        {
            // Holds the current TRL, which is null if none has been set.
            return new ITrl[] { this.trl };
        }

        public System.Windows.Forms.Control MainControl
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Builds a new TRL from the current TRL's text on the same connection; with three or more
        /// extra values only the first two are kept, e.g. [a, b, c] becomes [a, b], while fewer
        /// than three removes the extras entirely.
        /// </summary>
        public ITrl GetContextTrl()
        {
            TrlParser parser = new TrlParser(this.trl);
            string[] extraVal = null;
            if (parser.Extra != null && parser.Extra.Length >= 3)
            {
                extraVal = new string[] { parser.Extra[0], parser.Extra[1] };
            }
            parser.Extra = extraVal;
            return TrlScheme.CreateTrl(parser.Trl, this.trl.Connection);
        }

        public static void OptimizeIt(object sender, ItemClickEventArgs e)
        {
            // The static handler finds its control through the action entry and does nothing if
            // that is not a PackageViewControl.
            UIActionEntry ae = UIActionEntry.GetUIActionEntry(e.Item);
            PackageViewControl pvc = ae.Instance as PackageViewControl;
            if (pvc != null)
            {
                int[] selectedRows = pvc.grid.GridView.GetSelectedRows();
                if (selectedRows.Length >= 1)
                {
                    var tuningCode = string.Empty;
                    // Selected statements are joined with the terminator and a newline, so rows
                    // "S1" and "S2" with terminator ";" give "S1;" followed by a newline and "S2".
                    var endDelim = DB2Settings.Instance.StatementTerminator + Environment.NewLine;
                    for (int i = 0; i < selectedRows.Length; i++)
                    {
                        FastRow dataBindedRow = pvc.grid.GridView.GetRow(selectedRows[i]) as FastRow;
                        int index = -1;
                        // Rows whose table lacks the memo column add nothing to the batch.
                        if ((index = dataBindedRow.Table.Columns.IndexOf(pvc.memoColumn)) >= 0)
                        {
                            string statement = dataBindedRow[index].ToString();
                            if (!string.IsNullOrEmpty(tuningCode))
                                tuningCode += endDelim;
                            tuningCode += statement;
                        }
                    }

                    // Connection types other than DB2 and DB2ZOS launch no optimizer.
                    if (pvc.trl.Connection.Type == "DB2")
                    {
                        SQLOptimizer.SQLOptimizer.LaunchDB2UDBOptimizerWStmt(tuningCode, "");
                    }
                    else if (pvc.trl.Connection.Type == "DB2ZOS")
                    {
                        SQLOptimizer.SQLOptimizer.LaunchDB2ZOSOptimizerWStmt(tuningCode, "");
                    }
                }
            }
        }


        public static void ToggleExplainableOnlyUpdate(BarItem item)
        {
            BarButtonItem buttonItem = item as BarButtonItem;
            if (buttonItem != null)
            {
                // Makes the toggle button a check-style button.
                buttonItem.ButtonStyle = BarButtonStyle.Check;
                UIActionEntry ae = UIActionEntry.GetUIActionEntry(item);
                PackageViewControl pvc = ae.Instance as PackageViewControl;
            }
        }


        public static void ToggleExplainableOnly(object sender, ItemClickEventArgs e)
        {
            UIActionEntry ae = UIActionEntry.GetUIActionEntry(e.Item);
            PackageViewControl pvc = ae.Instance as PackageViewControl;
            if (pvc != null)
            {
                // Each click flips the filter. When on, the grid is bound to a copy holding only
                // explainable statements; when off, it is bound back to the TRL's full table.
                pvc.ExplainableQueriesFilterEnabled = !pvc.ExplainableQueriesFilterEnabled;
                FastTable source = pvc.trl.FastTable;

                if (source != null)
                {
                    if (pvc.ExplainableQueriesFilterEnabled)
                    {
                        // Clone yields an empty table with the same columns, which receives the
                        // rows that pass.
                        FastTable filteredData = source.Clone();
                        FastRow row;
                        string stmtText = string.Empty;
                        // The parser language follows the connection: DB2ZOS for z/OS connections,
                        // DB2 for all others.
                        QP5.Language type = (pvc.trl.Connection.Type == "DB2ZOS") ? QP5.Language.DB2ZOS : QP5.Language.DB2;
                        ExplainUtils explainUtils = new ExplainUtils();

                        for (int i = 0; i < source.Rows.Count; i++)
                        {
                            row = source.Rows[i];
                            int index = -1;
                            if ((index = row.Table.Columns.IndexOf(pvc.memoColumn)) >= 0)
                            {
                                stmtText = row[index].ToString();

                                if (!string.IsNullOrEmpty(stmtText))
                                {
                                    // A fresh parser shell is created for each statement and
                                    // disposed by the using block.
                                    using (Quest.QP5.Shell shell = new QP5.Shell(type))
                                    {
                                        shell.SetParseInfoVersion(QP5.ParseInfoVersion.ExtendedV3);
                                        QP5.Chunk firstChunk = null;
                                        try
                                        {
                                            // The last chunk parsed from the statement decides
                                            // whether the row is explainable.
                                            firstChunk = shell.Chunks(stmtText).Cast<QP5.Chunk>().LastOrDefault();
                                            if (firstChunk != null && explainUtils.IsExplainable(firstChunk.ChunkType, type))
                                            {
                                                filteredData.Rows.Add(row.ItemArray);
                                            }
                                            
                                        }
                                        catch (Exception ex)
                                        {
                                            // A parse failure is logged and that row is left out,
                                            // and the loop goes on to the next statement.
                                            Logger.WriteTrace("Parsing SQL chunk failed: " + ex.Message, ex);
                                        }
                                        finally
                                        {
                                            // The chunk is disposed whether or not the row was
                                            // kept.
                                            if (firstChunk != null)
                                                firstChunk.Dispose();
                                        }
                                    }
                                }
                            }
                        }
                        // updateMemoAndExplain reads rows from grid.DataSource, so row indices now
                        // refer to this copy.
                        pvc.grid.DataSource = filteredData;
                    }
                    else
                    {
                        pvc.grid.DataSource = source;
                    }
                }
            }
        }

        #endregion
	}
}
