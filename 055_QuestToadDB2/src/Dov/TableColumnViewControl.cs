/*
 * Shows the rows of a DB2 object's Trl table in a read-only grid, and rebuilds that grid whenever
 * the Trl raises Updated. The Trl setter moves the Updated subscription from the old value to the
 * new one, and Dispose clears it through that same setter. Static factory methods turn a parent
 * Trl and a grid row into child Trls (columns, dependencies, aliases, periods, locks, pending DDL)
 * by extending or rewriting the parent location. GetDataTrls passes each selected row to the list
 * Trl's callback. Two static menu handlers find their control through the clicked item's UI action
 * entry, then either re-read the cached table or force off the applications named in the selected
 * rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Quest.Toad.ActionManagement;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Dov
{
    public sealed class TableColumnViewControl : BaseObjectViewControl, IExtendedSimpleExtensible, IDov
    {
        /// <summary>
        /// Bound to m_trl.FastTable by the Trl setter, by TrlUpdated and by RefreshLocks.
        /// </summary>
        private Quest.Toad.Grid.ToadGridControl grid;
        /// <summary>
        /// Backing field for Trl; assign through the property so the Updated handler is added and
        /// removed in step with the value.
        /// </summary>
        private Quest.Toad.Trl.BaseSqlTrl m_trl;

        /// <summary>
        /// Class cons for TableColumnViewControl
        /// </summary>
        public TableColumnViewControl()
        {
            // Must run first, because it creates the grid that the following lines subscribe to.
            InitializeComponent();

            this.grid.GridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridView_MouseDown);
            this.grid.GridDoubleClick += new Quest.Toad.Grid.ToadGridControl.GridDoubleClickHandler(this.GridView_DoubleClick);
            this.grid.GridView.MouseMove += new MouseEventHandler(this.GridView_MouseMove);

            // Overrides the ColumnAutoWidth value of true set in InitializeComponent.
            this.grid.GridView.OptionsBehavior.Editable = false;
            this.grid.ColumnAutoWidth = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Going through the setter unhooks TrlUpdated, so the Trl no longer calls into
                // this disposed control.
                this.Trl = null;
            }

            base.Dispose(disposing);
        }

        public Quest.Toad.Trl.BaseSqlTrl Trl
        {
            get { return m_trl;  }
            set
            {
                // Reassigning the same Trl does nothing, so the handler is never added twice.
                // Assigning null removes the old handler but leaves the grid bound to the old
                // table.
                if (value != m_trl)
                {
                    if (m_trl != null)
                    {
                        m_trl.Updated -= new EventHandler(this.TrlUpdated);
                    }

                    m_trl = value;

                    if (m_trl != null)
                    {
                        m_trl.Updated += new EventHandler(this.TrlUpdated);
                        this.grid.DataSource = m_trl.FastTable;
                    }
                }
            }
        }

        ITrl IDov.Trl
        {
            get { return m_trl; }
        }

        void IDov.ReleaseLocks()
        {
        }

		/// <summary>
		/// A previous control of this type is reused and only its Trl is swapped; any other
		/// control, or null, gets a new instance.
		/// </summary>
		public static Control CreateControl(Quest.Toad.Trl.ShowTrl trl, Control oldControl)
		{
			TableColumnViewControl control = oldControl as TableColumnViewControl;
			if (control == null)
			{
				control = new TableColumnViewControl();
			}
        
            // Also applied to a reused control, whose width setting may have changed since it was
            // built.
            control.grid.ColumnAutoWidth = false;
 
			control.Trl = trl;
			return control;
		}

		public static ITrl CreateChildTrl(ITrl parent, Quest.FastData.FastRow row)
		{
			// The child location is the parent location, then "/", then the encoded first cell
			// with trailing spaces trimmed; for example, "EMP   " adds the segment Encode("EMP").
			return new Quest.Toad.Trl.BaseTrl(parent.Location + "/" + Quest.Toad.Trl.TrlParser.Encode(row[0].ToString().TrimEnd()), parent.Connection);
		}

		public static ITrl CreateColumnTrl(ITrl parent, Quest.FastData.FastRow row)
		{
			string remarks = null;
			try
			{
				// A row without REMARKS throws ArgumentException, which is swallowed, leaving
				// remarks null; a non-string value also gives null through the cast.
				remarks = row["REMARKS"] as string;
			}
			catch(ArgumentException)
			{}

            bool isKey = false;
            int keySeq = 0;
            
            // An empty KEYSEQ means the column is not a key. "2" gives keySeq 2 and isKey true,
            // while "0" leaves isKey false. Non-numeric text makes Convert.ToInt32 throw.
            if (row.Table.Columns.Contains("KEYSEQ"))
            {
                string sKeySeq = row["KEYSEQ"].ToString();
                if (sKeySeq != "")
                {
                    keySeq = Convert.ToInt32(sKeySeq);                
                    if (keySeq > 0)
                    {
                        isKey = true;
                    }
                }
            }

            // Unlike CreateChildTrl, the name is encoded without trimming. The third cell is
            // passed as the third argument, and the caption is built from the column name.
            var columnTrl = new Quest.Toad.DB2.Trl.ColumnTrl(parent.Location + "/" + Quest.Toad.Trl.TrlParser.Encode(row[0].ToString()), remarks, row[2].ToString(), parent.Connection, Global.GetString("Column {0}", row[0]), isKey);

			// Only "N" or "NOT NULL", after trailing spaces are trimmed, mark the column as not
			// nullable; any other value keeps the default.
			if (row["NULLS"].ToString().TrimEnd() == "N" || row["NULLS"].ToString().TrimEnd() == "NOT NULL")
			{
				columnTrl.SetNotAllowNulls();
			}

            // set identity on column if it represents an identity
            bool isIdentity = false;
            // For "DB2" connections the IDENTITY cell must equal YES in any case. Every other
            // connection type instead searches the VALUE cell for the substring IDENTITY, so
            // "generated always as identity" matches once upper-cased.
            if (parent.Connection.Type == "DB2")
            {
                if (row.Table.Columns.Contains("IDENTITY"))
                {
                    var identity = row["IDENTITY"].ToString();
                    if (identity.ToUpper().TrimEnd() == "YES")
                    {
                        isIdentity = true;
                    }
                }
            }
            else
            {
                if (row.Table.Columns.Contains("VALUE"))
                {
                    var identity = row["VALUE"].ToString();

                    identity = identity.ToUpper().Trim();

                    if (identity.Contains("IDENTITY"))
                    {
                        isIdentity = true;
                    }
                }
            }

            if (isIdentity)
            {
                columnTrl.SetIdentity();
            }
            // end identity set
            
            return columnTrl;
		}

		public static ITrl CreateDependencyTrl(ITrl parent, System.Data.DataRow row)
		{
            // DB2ZOS rows carry the schema in CREATOR; all other connection types use SCHEMA. Both
            // branches trim the values and resolve the scheme from the parent location.
            if (parent.Connection.Type != "DB2ZOS")
            {
                string schema = row["SCHEMA"].ToString().TrimEnd();
                string name = row["NAME"].ToString().TrimEnd();
                string type = row["OBJECT TYPE"].ToString().TrimEnd();
                TrlScheme scheme = TrlScheme.SchemeHandler(TrlParser.GetScheme(parent.Location));
                return scheme.ImplementTrl(type, schema, name, "", "", parent.Connection);
            }
            else // zos
            {
                string schema = row["CREATOR"].ToString().TrimEnd();
                string name = row["NAME"].ToString().TrimEnd();
                string type = row["OBJECT TYPE"].ToString().TrimEnd();
                TrlScheme scheme = TrlScheme.SchemeHandler(TrlParser.GetScheme(parent.Location));
                return scheme.ImplementTrl(type, schema, name, "", "", parent.Connection);
            }
		}

		public static ITrl CreateAliasTrl(ITrl parent, Quest.FastData.FastRow row)
		{
			// The parent location is re-parsed with its type and object replaced, so the alias
			// keeps the parent's other location parts.
			TrlParser dlgParser = new TrlParser(parent.Location);
			string name = row[0].ToString().TrimEnd();
			dlgParser.Type = "ALIAS";
			dlgParser.DatabaseObject = name;
           
			// Parent Extra parts are dropped, so the alias location carries no sub-path from the
			// parent.
			if (dlgParser.Extra != null)
			{
				dlgParser.Extra = null;
			}

			string uri = dlgParser.ToString();
			return new Quest.Toad.DB2.Trl.Alias.AliasTrl(uri, parent.Connection);
        }

        public static ITrl CreatePeriodTrl(ITrl parent, Quest.FastData.FastRow row)
		{
			TrlParser dlgParser = new TrlParser(parent.Location);
			// The period name is not trimmed; it becomes the single Extra element of the new
			// location.
			string name = row["NAME"].ToString();

			dlgParser.Type = "PERIOD";
			dlgParser.Extra = new string[] { name };

			string uri = dlgParser.ToString();
			return new Quest.Toad.DB2.Trl.Table.TablePeriodTrl(uri, parent.Connection);
		}

        public static ITrl CreateLockTrl(ITrl parent, Quest.FastData.FastRow row)
        {
            // The row is ignored: every row of one parent yields the same LOCK location.
            TrlParser dlgParser = new TrlParser(parent.Location);

            dlgParser.Type = "LOCK";

            string uri = dlgParser.ToString();
            return new Quest.Toad.DB2.Trl.Table.TableLockTrl(uri, parent.Connection);
        }

        public static ITrl CreatePendingDDLTrl(ITrl parent, Quest.FastData.FastRow row)
        {
            // As with locks, the row is ignored and only the type of the parent location changes.
            TrlParser dlgParser = new TrlParser(parent.Location);

            dlgParser.Type = "PENDINGDDL";

            string uri = dlgParser.ToString();
            return new Quest.Toad.DB2.Trl.Subsystem.SubsystemPendingDDLTrl(uri, parent.Connection);
        }

        private void TrlUpdated(object sender, EventArgs e)
        {
            // Clearing the source first forces a rebind even when FastTable returns the same table
            // object.
            this.grid.DataSource = null;

            if (m_trl != null)
            {
                this.grid.DataSource = m_trl.FastTable;
			}
		}

		private void GridView_DoubleClick(object sender, Quest.Toad.Grid.ToadGridControl.GridDoubleClickArgs e)
		{
			// Links are followed only when the focused view is a GridView; card view is allowed by
			// the grid and is ignored here.
			DevExpress.XtraGrid.Views.Grid.GridView view = this.grid.GridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
			if (view != null)
				{
				FollowObjectLink(this.grid, m_trl);
				}
		}

		private void GridView_MouseMove(object sender, MouseEventArgs e)
		{
			// Runs on every mouse move over the grid, so the link check must stay cheap.
			CheckObjectLink(this.grid, m_trl);
		}

		private void GridView_MouseDown(object sender, MouseEventArgs e)
		{
		}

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
				return this.grid.PopupMenu;
			}
		}

		public DevExpress.XtraBars.BarManager BarManager
		{
			get
			{
				return this.grid.BarManager;
			}
		}

		/// <summary>
		/// Method for InvocationPoint from IExtendedSimpleExtensible.
		/// </summary>
		public string InvocationPoint
		{
			get
			{
                // Produces "DB2." plus the type, plus "." and the first Extra element when one
                // exists; type TABLE with Extra {"COLUMNS"} gives "DB2.TABLE.COLUMNS".
                Quest.Toad.Trl.TrlParser parser = new Quest.Toad.Trl.TrlParser(m_trl);
                if (parser.Extra!=null && parser.Extra.Length>0)
                    return "DB2." + parser.Type +"." + parser.Extra[0];
                else
                    return "DB2." + parser.Type;
            }
		}

		/// <summary>
		/// Method for ModuleName from IExtendedSimpleExtensible.
		/// </summary>
		public string ModuleName
		{
			get
			{
				return "DatabaseBrowser";
			}
		}

		public int GetSelCount()
		{
			// Card view and a null selection array both count as zero selected rows.
			if (this.grid.GridView is DevExpress.XtraGrid.Views.Grid.GridView)
			{
				Quest.Toad.Grid.ToadGridControl tgc = this.grid;
				DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)tgc.GridView;
				int[] rows = view.GetSelectedRows();
				if (rows != null)
				{
					return rows.Length;
				}
				return 0;
			}
			else
			{
				return 0;
			}
		}

		public Quest.Toad.Trl.ITrl[] GetDataTrls()
		{
			if (this.grid.GridView is DevExpress.XtraGrid.Views.Grid.GridView)
			{
				Quest.Toad.Grid.ToadGridControl tgc = this.grid;
				DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)tgc.GridView;
				int[] rows = view.GetSelectedRows();

				// Rows for which the callback returns null are skipped, so the array can be
				// shorter than the selection.
				if (rows == null) return null;

				ArrayList trls = new ArrayList();
				foreach (int i in rows)
				{
					Quest.FastData.FastRow row = Quest.Toad.Grid.ToadGridControl.GetFastRow(view, i);
					// Requires m_trl to be a ShowListTrl; any other Trl makes this cast throw.
					Quest.Toad.Trl.ITrl trl = ((ShowListTrl)(object)m_trl).CreateTrlCallback(m_trl, row);
					if (trl != null)
					{
						trls.Add(trl);
					}
				}

				return (Quest.Toad.Trl.ITrl[])trls.ToArray(typeof(Quest.Toad.Trl.ITrl));
			}
			else
			{
				return null;
			}
		}

		public Control MainControl
		{
			get
			{
				return this.grid.GridControl;
			}
		}

        public static void RefreshLocks(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The clicked item maps to an action entry whose Instance is the control that owns the
            // menu.
            Quest.Toad.ActionManagement.UIActionEntry uiae = Quest.Toad.ActionManagement.UIActionEntry.GetUIActionEntry(e.Item);

            TableColumnViewControl tvc = uiae.Instance as TableColumnViewControl;
            if (tvc != null && tvc.Trl!=null)
            {
                // The cache is invalidated first, so the rebind below reads a fresh FastTable.
                tvc.Trl.InvalidateCache();
                tvc.grid.DataSource = null;
                tvc.grid.DataSource = tvc.m_trl.FastTable;
            }
        }

        public static void ForceApplicationLocks(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Quest.Toad.ActionManagement.UIActionEntry uiae = Quest.Toad.ActionManagement.UIActionEntry.GetUIActionEntry(e.Item);

            TableColumnViewControl tvc = uiae.Instance as TableColumnViewControl;
            if (tvc != null)
            {
                bool gotAtLeastOneAppHandle = false;
                List<uint> appHandles = new List<uint>();

                // Rows whose APPLICATION_HANDLE does not parse as an unsigned integer are skipped,
                // and repeats are kept once; handles "12", "12" and "" give {12}.
                foreach (int rowIndex in tvc.grid.GridView.GetSelectedRows())
                {
                    uint appHandle = 0;
                    var tmpRow = tvc.grid.GridView.GetRow(rowIndex) as Quest.FastData.FastRow;
                    var tmpString = tmpRow["APPLICATION_HANDLE"].ToString().TrimEnd();
                    if (uint.TryParse(tmpString, out appHandle))
                    {
                        gotAtLeastOneAppHandle = true;

                        if (appHandles.IndexOf(appHandle) < 0)
                            appHandles.Add(appHandle);
                    }
                }

                // If no row held a usable handle, no connection is opened and no notification is
                // sent.
                if (gotAtLeastOneAppHandle)
                {
                    // A null user name or password becomes empty; the stored password is passed
                    // through Encryption.Decrypt before the monitor is built.
                    string userName = tvc.Trl.Connection.ConnectOptions.UserName != null ? tvc.Trl.Connection.ConnectOptions.UserName : string.Empty;
                    string password = tvc.Trl.Connection.ConnectOptions.Password != null ? tvc.Trl.Connection.ConnectOptions.Password : string.Empty;
                    string dbname = tvc.Trl.Connection.ConnectOptions.Database;

                    Quest.Toad.DB2Wrapper.ApplicationMonitor appWrapper = new Quest.Toad.DB2Wrapper.ApplicationMonitor(dbname, userName, Quest.Toad.Util.Encryption.Decrypt(password));
                    appWrapper.ForceApplication(appHandles.ToArray());

                    // Tells listeners the object behind this Trl changed, so other views can
                    // refresh.
                    if (tvc.Trl != null)
                        Quest.Toad.Notification.NotificationManager.DBObjectAlert(sender, tvc.Trl, Quest.Toad.Notification.ObjectActivity.Changed, null);
                }
            }
        }

        /// <summary>
        /// Sets up a read-only grid that allows grouping but not sorting or filtering, with columns
        /// built from the data source.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TableColumnViewControl));
            this.grid = new Quest.Toad.Grid.ToadGridControl();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowCardView = true;
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.False;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.False;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowOpenInTableBrowser = true;
            this.grid.AllowSaveToXSD = true;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.False;
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.False;
            this.grid.AutoPopulateColumns = true;
            this.grid.ColumnAutoWidth = true;
            this.grid.Connection = null;
            this.grid.DataSource = null;
            resources.ApplyResources(this.grid, "grid");
            this.grid.Editable = false;
            this.grid.ForceReadAll = false;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Name = "grid";
            this.grid.ShowContextMenu = true;
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.True;
            this.grid.ShowNavigatorPanelEditButtons = true;
            this.grid.UseEmbeddedNavigator = false;
            // 
            // TableColumnViewControl
            // 
            this.Controls.Add(this.grid);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableColumnViewControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
