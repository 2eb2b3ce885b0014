/*
 * Builds a tabbed panel that collects what is needed to define a trigger: the target table or
 * view, the trigger name, firing events, optional update-of columns, row or statement level,
 * timing, body text and comment. Each value is exposed as a property. A static constructor
 * registers the table/view query and the grid column layout once, and all instances share them.
 * Assigning Trl hands these and the connection to the grid, and LoadColumnList later reads
 * Trl.Connection. Focusing a grid row re-evaluates the When choices from the row's type column
 * and, while Update of columns is ticked, reloads the column list for that table.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Base;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.Controls;
using Quest.Toad.SAP.Trl.SA.Column;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Trigger
{
    public class TriggerAddControl : BaseUserControl
    {
        /// <summary>
        /// Query text for the table/view grid, filled in the static constructor with one variant
        /// per server type and version string; shared by every instance.
        /// </summary>
        static readonly Sql SqlTableNViewForTrigger = new Sql(typeof(TriggerAddControl), "SqlTableNViewForTrigger", "Table or view list for creating trigger");

        /// <summary>
        /// Grid column layout shared by all instances; its field names table_name, user_name and
        /// type are the ones TableName, TableOwner and the When-page logic read back from the
        /// selected row.
        /// </summary>
        static readonly GDColumnInfoCollection ColumnInfoesTableViewForTrigger = new GDColumnInfoCollection();

        /// <summary>
        /// Set only through the Trl property; its Connection is what LoadColumnList uses to look up
        /// table columns.
        /// </summary>
        private ITrl trl;

        private System.ComponentModel.IContainer components = null;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage_general;
        private XtraTabPage xtraTabPage_fireEvent;
        private LabelControl labelControl1;
        private SqlFetchGridControl sqlFetchGridControl_tableOrView;
        private TextEdit textEdit_triggerName;
        private LabelControl labelControl2;
        private CheckEdit checkEdit_updateOfColumns;
        private CheckEdit checkEdit_update;
        private CheckEdit checkEdit_delete;
        private CheckEdit checkEdit_insert;
        private LabelControl labelControl3;
        private CheckedListBoxControl checkedListBox_updateOfColumns;
        private XtraTabPage xtraTabPage_level;
        private RadioGroup radioGroup_level;
        private LabelControl labelControl4;
        private XtraTabPage xtraTabPage_when;
        private RadioGroup radioGroup_when;
        private LabelControl labelControl5;
        private XtraTabPage xtraTabPage_comment;
        private MemoEdit memoEdit_comment;
        private LabelControl labelControl6;
        private XtraTabPage xtraTabPage_body;
        private EditorControl triggerEditControl;

        static TriggerAddControl()
        {
            #region Create Sql for table or view list

            // The result carries a type column that the grid shows and the When page compares to
            // VIEW; only rows with table_type 1 or 21 whose owner is neither SYS nor dbo are
            // listed, sorted by name then owner.
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("T.table_id, T.creator, T.object_id, T.table_name, U.user_name, T.table_type,  ");
            sql.AppendLine("F.dbspace_id, F.dbspace_name, T.commit_action, T.share_type, P.existing_obj,  ");
            sql.AppendLine("P.srvid, P.remote_location, S.srvclass, T.\"replicate\", T.\"encrypted\",  ");
            sql.AppendLine("T.pct_free, T.count, R.remarks, IT.join_id, OB.creation_time, IT.update_time,  ");
            sql.AppendLine("PK.column_id,table_type_str as type ");
            sql.AppendLine("FROM SYS.SYSTAB T  ");
            sql.AppendLine("JOIN SYS.SYSUSER U ON U.user_id = T.creator  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSSERVER S ON S.srvid = P.srvid  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSDBSPACE F ON F.dbspace_id = T.dbspace_id     ");
            sql.AppendLine("AND T.table_type in (1,3) AND P.existing_obj IS NULL  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = T.object_id  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSIQTAB IT ON IT.table_id = T.table_id  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSOBJECT OB ON OB.object_id = T.object_id  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSPARTITIONKEY PK ON PK.partitioned_object_id = T.object_id  ");
            sql.AppendLine("WHERE T.table_type IN ( 1, 21 )  and U.[user_name] not in ('SYS','dbo') /*  AND (IT.join_id IS NULL OR IT.join_id = 0) table_name like 'viewsa%'*/   ");
            sql.AppendLine("ORDER BY T.table_name, U.user_name; ");

            SqlTableNViewForTrigger.Add(sql.ToString(), "IQ", "12.7.0");

            StringBuilder sql2 = new StringBuilder();
            sql2.AppendLine("SELECT ");
            sql2.AppendLine("T.table_id, T.creator, T.object_id, T.table_name, U.user_name, T.table_type,  ");
            sql2.AppendLine("F.dbspace_id, F.dbspace_name, T.commit_action, T.share_type, P.existing_obj,  ");
            sql2.AppendLine("P.srvid, P.remote_location, S.srvclass, T.\"replicate\", T.\"encrypted\",  ");
            // Where the IQ text reads SYSIQTAB and SYSPARTITIONKEY, this one fills join_id and
            // column_id with 0 and update_time with null, and takes type from a second join to
            // SYSTAB, so column count and order match the first text.
            sql2.AppendLine("T.pct_free, T.count, R.remarks, 0, OB.creation_time, null,  ");
            sql2.AppendLine("0, IT.table_type_str as type ");
            sql2.AppendLine("FROM SYS.SYSTAB T  ");
            sql2.AppendLine("JOIN SYS.SYSUSER U ON U.user_id = T.creator  ");
            sql2.AppendLine("LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id  ");
            sql2.AppendLine("LEFT OUTER JOIN SYS.SYSSERVER S ON S.srvid = P.srvid  ");
            sql2.AppendLine("LEFT OUTER JOIN SYS.SYSDBSPACE F ON F.dbspace_id = T.dbspace_id     ");
            sql2.AppendLine("AND T.table_type in (1,3) AND P.existing_obj IS NULL  ");
            sql2.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = T.object_id  ");
            sql2.AppendLine("LEFT OUTER JOIN SYS.SYSTAB IT ON IT.table_id = T.table_id  ");
            sql2.AppendLine("LEFT OUTER JOIN SYS.SYSOBJECT OB ON OB.object_id = T.object_id  ");
            sql2.AppendLine("WHERE T.table_type IN ( 1, 21 )  and U.[user_name] not in ('SYS','dbo') /*  AND (IT.join_id IS NULL OR IT.join_id = 0) table_name like 'viewsa%'*/   ");
            sql2.AppendLine("ORDER BY T.table_name, U.user_name; ");

            SqlTableNViewForTrigger.Add(sql2.ToString(), "SQLAnywhere", "9.0.0");

            #endregion

            #region Create GDColumnInfoCollection for table or view list

            // Only these three columns are defined; VisibleIndex gives the left-to-right order
            // Name, Owner, Type.
            GDColumnInfo columnName = new GDColumnInfo();
            columnName.Caption = "Name";
            columnName.FieldName = "table_name";
            columnName.Name = "name";
            columnName.Visible = true;
            columnName.VisibleIndex = 1;

            GDColumnInfo columnOwner = new GDColumnInfo();
            columnOwner.Caption = "Owner";
            columnOwner.FieldName = "user_name";
            columnOwner.Name = "owner";
            columnOwner.Visible = true;
            columnOwner.VisibleIndex = 2;

            GDColumnInfo columnType = new GDColumnInfo();
            columnType.Caption = "Type";
            columnType.FieldName = "type";
            columnType.Name = "type";
            columnType.VisibleIndex = 3;
            columnType.Visible = true;

            ColumnInfoesTableViewForTrigger.AddRange(new GDColumnInfo[] { columnName, columnOwner, columnType });

            #endregion
        }

        /// <summary>
        /// Setting this is what makes the grid usable: it gives the grid the connection wrapper,
        /// the shared column layout and the query.
        /// </summary>
        public ITrl Trl
        {
            get { return trl; }
            set
            {
                // In the designer, and for a null value, the previous state is kept, so a null
                // never clears an assigned Trl.
                if (Global.InDesignMode) return;

                if (null == value) return;

                trl = value;
                if (null != this.SqlFetchGridControl_TableOrView)
                {
                    this.SqlFetchGridControl_TableOrView.Trl = this.Trl;
                    this.SqlFetchGridControl_TableOrView.ColumnInfoes = ColumnInfoesTableViewForTrigger;
                    this.SqlFetchGridControl_TableOrView.Sql = SqlTableNViewForTrigger;
                }
            }
        }

        public SqlFetchGridControl SqlFetchGridControl_TableOrView
        {
            get { return sqlFetchGridControl_tableOrView; }
        }

        public CheckedListBoxControl CheckedListBox_UpdateOfColums
        {
            get { return this.checkedListBox_updateOfColumns; }
        }

        /// <summary>
        /// Leading and trailing spaces are removed, so '  trg1 ' comes back as 'trg1'; an empty box
        /// gives an empty string.
        /// </summary>
        public string TriggerName
        {
            get
            {
                string name = this.textEdit_triggerName.Text;
                return name.Trim();
            }
        }

        /// <summary>
        /// Events come back in the fixed order DELETE, INSERT, UPDATE whatever the click order;
        /// Insert and Update ticked give {INSERT, UPDATE}, none ticked gives an empty array.
        /// </summary>
        public string[] TriggerFiringEvents
        {
            get
            {
                List<string> events = new List<string>();

                if (this.checkEdit_delete.Checked) events.Add("DELETE");
                if (this.checkEdit_insert.Checked) events.Add("INSERT");
                if (this.checkEdit_update.Checked) events.Add("UPDATE");

                return events.ToArray();
            }
        }

        /// <summary>
        /// Returns the item value, not its caption: EACH ROW or EACH STATEMENT. The constructor
        /// selects index 0, so the lookup has a valid index from the start.
        /// </summary>
        public string TriggerLevel
        {
            get
            {
                string level = this.radioGroup_level.Properties.Items[this.radioGroup_level.SelectedIndex].Value.ToString();

                return level;
            }
        }

        /// <summary>
        /// Returns before, INSTEAD OF or after; which of these can be chosen is set by the
        /// When-page handler from the selected row's type.
        /// </summary>
        public string TriggerFiringWhen
        {
            get
            {
                string time = this.radioGroup_when.Properties.Items[this.radioGroup_when.SelectedIndex].Value.ToString();

                return time;
            }
        }

        /// <summary>
        /// Reads user_name from the grid's selection; the grid allows only a single selection, so
        /// element 0 is that row's value.
        /// </summary>
        public string TableOwner
        {
            get
            {
                string owner = sqlFetchGridControl_tableOrView.GetSelectedColumnsValue("user_name")[0].ToString();

                return owner;
            }
        }

        /// <summary>
        /// Same as TableOwner but for table_name; LoadColumnList matches both against the table
        /// list.
        /// </summary>
        public string TableName
        {
            get
            {
                string name = sqlFetchGridControl_tableOrView.GetSelectedColumnsValue("table_name")[0].ToString();
                
                return name;
            }
        }
        /// <summary>
        /// The setter replaces the whole editor text.
        /// </summary>
        public string TriggerBody
        {
            get { return triggerEditControl.Editor.Text; }
            set { triggerEditControl.Editor.Text = value; }
        }

        public EditorControl EditControl
        {
             get{ return triggerEditControl;}
        }

        public string TriggerComment
        {
            get
            {
                string comment = memoEdit_comment.Text;
                return comment;
            }
        }

        /// <summary>
        /// Selecting the first item of each radio group makes row-level and before the defaults.
        /// </summary>
        public TriggerAddControl()
        {
            InitializeComponent();

            this.radioGroup_level.SelectedIndex = 0;
            this.radioGroup_when.SelectedIndex = 0;
        }

        /// <summary>
        /// Collects the values of ticked items, which LoadColumnList filled with column names, so
        /// the string cast holds; indeterminate items are skipped. The list is empty when nothing
        /// is ticked or no columns were loaded.
        /// </summary>
        public List<string> UpdateColumnList
        {
            get
            {
                List<string> columns = new List<string>();
                foreach (CheckedListBoxItem item in CheckedListBox_UpdateOfColums.Items)
                {
                    if (item.CheckState == System.Windows.Forms.CheckState.Checked)
                    {
                        columns.Add((string)item.Value);
                    }
                }
                return columns;
            }
        }

        /// <summary>
        /// Reports only the box state; UpdateColumnList can still be empty while this is true.
        /// </summary>
        public bool UpdateColumns
        {
            get
            {
                return this.checkEdit_updateOfColumns.Checked;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Runs on every tab switch and also directly from GridView_FocusedRowChanged, but acts
        /// only on the page whose caption is When.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            string selectedPageName = e.Page.Text;

            if ("When".Equals(selectedPageName))
            {
                // type comes from the query's type column; a VIEW row allows only INSTEAD OF, and
                // any other value allows before and after.
                string tableType = this.SqlFetchGridControl_TableOrView.GetSingleSelectedColumnsValue("type").ToString();

                if ("VIEW".Equals(tableType))
                {
                    // Indexes follow the item order set in InitializeComponent: 0 before, 1
                    // INSTEAD OF, 2 after.
                    this.radioGroup_when.Properties.Items[0].Enabled = false;
                    this.radioGroup_when.Properties.Items[1].Enabled = true;
                    this.radioGroup_when.Properties.Items[2].Enabled = false;
                    // The selection moves to an enabled item, so TriggerFiringWhen never returns a
                    // disabled choice: INSTEAD OF for a view, before otherwise.
                    this.radioGroup_when.SelectedIndex = 1;
                }
                else
                {
                    this.radioGroup_when.Properties.Items[0].Enabled = true;
                    this.radioGroup_when.Properties.Items[1].Enabled = false;
                    this.radioGroup_when.Properties.Items[2].Enabled = true;
                    this.radioGroup_when.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Shared CheckedChanged handler for all four check boxes; the sender decides which branch
        /// runs.
        /// </summary>
        private void eventCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (null != sender && (sender == this.checkEdit_delete || sender == this.checkEdit_insert || sender == this.checkEdit_update))
            {
                // Update of columns stays enabled only while Delete, Insert and Update are all
                // clear; ticking Insert, for example, disables it.
                this.checkEdit_updateOfColumns.Enabled = !this.checkEdit_delete.Checked &&
                                                                !this.checkEdit_insert.Checked &&
                                                                !this.checkEdit_update.Checked;

                // If it was ticked when it became disabled, it is unticked here, which raises
                // CheckedChanged for that box and disables the column list through the branch
                // below.
                if (this.checkEdit_updateOfColumns.Checked)
                    this.checkEdit_updateOfColumns.Checked = this.checkEdit_updateOfColumns.Enabled;
            }
            else if (null != sender && sender == checkEdit_updateOfColumns)
            {
                // The column list is usable only while the box is ticked, and ticking reloads it
                // from the selected table.
                CheckedListBox_UpdateOfColums.Enabled = checkEdit_updateOfColumns.Checked;

                if(checkEdit_updateOfColumns.Checked)
                    LoadColumnList();
            }
        }

        private void GridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // The When choices follow the focused row, so a table never keeps a view-only timing.
            if (e.FocusedRowHandle >= 0)
                xtraTabControl1_SelectedPageChanged(this, new TabPageChangedEventArgs(null, this.xtraTabPage_when));

            // Reloading keeps the ticked-column list tied to the newly focused table rather than
            // the previous one.
            if (this.checkEdit_updateOfColumns.Checked)
                LoadColumnList();
        }

        /// <summary>
        /// Needs Trl to be set and a grid row selected, since it reads Trl.Connection, TableName
        /// and TableOwner.
        /// </summary>
        private void LoadColumnList()
        {
            // Cleared first, so earlier ticks are lost, and the list stays empty when no match is
            // found.
            CheckedListBox_UpdateOfColums.Items.Clear();

            // Picks the table entry whose name matches and whose first Extra value equals the
            // owner; with no match the result is null, and more than one match makes
            // SingleOrDefault throw.
            ITrl tableTrl = new TableListTrl(Trl.Connection.ConnectOptions.Database, Trl.Connection).GetTrls()
                                        .SingleOrDefault(s => s.Name == TableName && s.Parser.Extra.Count() > 0 && s.Parser.Extra[0] == TableOwner);

            // Only a TableTrl provides column entries; any other kind leaves the list empty.
            if (tableTrl != null && tableTrl is TableTrl)
            {
                TrlCollection columnTrls = ((TableTrl)tableTrl).GetColumnTrls();
                foreach (ColumnTrl columnTrl in columnTrls)
                {
                    // Each item's value is the column name, which UpdateColumnList reads back.
                    this.checkedListBox_updateOfColumns.Items.Add(columnTrl.Name);
                }
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer components when called with disposing true, then lets the base
        /// class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the six tabs in the order General, Fire Events, Trigger Body, Level, When,
        /// Comment. It wires the tab-switch, grid-focus and four check-box handlers, makes the grid
        /// read-only with single selection, and starts the column list disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new XtraTabControl();
            this.xtraTabPage_general = new XtraTabPage();
            this.textEdit_triggerName = new TextEdit();
            this.labelControl2 = new LabelControl();
            this.labelControl1 = new LabelControl();
            this.sqlFetchGridControl_tableOrView = new SqlFetchGridControl();
            this.xtraTabPage_fireEvent = new XtraTabPage();
            this.checkedListBox_updateOfColumns = new CheckedListBoxControl();
            this.checkEdit_updateOfColumns = new CheckEdit();
            this.checkEdit_update = new CheckEdit();
            this.checkEdit_delete = new CheckEdit();
            this.checkEdit_insert = new CheckEdit();
            this.labelControl3 = new LabelControl();
            this.xtraTabPage_level = new XtraTabPage();
            this.radioGroup_level = new RadioGroup();
            this.labelControl4 = new LabelControl();
            this.xtraTabPage_when = new XtraTabPage();
            this.radioGroup_when = new RadioGroup();
            this.labelControl5 = new LabelControl();
            this.xtraTabPage_comment = new XtraTabPage();
            this.memoEdit_comment = new MemoEdit();
            this.labelControl6 = new LabelControl();
            this.xtraTabPage_body = new XtraTabPage();
            this.triggerEditControl = new EditorControl();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage_general.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_triggerName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tableOrView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tableOrView.GridView)).BeginInit();
            this.xtraTabPage_fireEvent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBox_updateOfColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_updateOfColumns.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_update.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_delete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_insert.Properties)).BeginInit();
            this.xtraTabPage_level.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_level.Properties)).BeginInit();
            this.xtraTabPage_when.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_when.Properties)).BeginInit();
            this.xtraTabPage_comment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit_comment.Properties)).BeginInit();
            this.xtraTabPage_body.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage_general;
            this.xtraTabControl1.Size = new System.Drawing.Size(429, 326);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new XtraTabPage[] {
                this.xtraTabPage_general,
                this.xtraTabPage_fireEvent,
                this.xtraTabPage_body,
                this.xtraTabPage_level,
                this.xtraTabPage_when,
                this.xtraTabPage_comment});
            this.xtraTabControl1.SelectedPageChanged += new TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // xtraTabPage_general
            // 
            this.xtraTabPage_general.Controls.Add(this.textEdit_triggerName);
            this.xtraTabPage_general.Controls.Add(this.labelControl2);
            this.xtraTabPage_general.Controls.Add(this.labelControl1);
            this.xtraTabPage_general.Controls.Add(this.sqlFetchGridControl_tableOrView);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_general, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_general, "");
            this.xtraTabPage_general.Name = "xtraTabPage_general";
            this.xtraTabPage_general.Size = new System.Drawing.Size(423, 298);
            this.xtraTabPage_general.Text = "General";
            // 
            // textEdit_triggerName
            // 
            this.textEdit_triggerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.textEdit_triggerName, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_triggerName, "");
            this.textEdit_triggerName.Location = new System.Drawing.Point(85, 266);
            this.textEdit_triggerName.Name = "textEdit_triggerName";
            this.textEdit_triggerName.Size = new System.Drawing.Size(326, 20);
            this.textEdit_triggerName.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(12, 269);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(67, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Trigger name:";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(12, 13);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(150, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Table or view to create trigger:";
            // 
            // sqlFetchGridControl_tableOrView
            // 
            this.sqlFetchGridControl_tableOrView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlFetchGridControl_tableOrView.Connection = null;
            this.sqlFetchGridControl_tableOrView.GridView.GridControl = this.sqlFetchGridControl_tableOrView;
            this.sqlFetchGridControl_tableOrView.GridView.Name = "gridView";
            this.sqlFetchGridControl_tableOrView.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_tableOrView.GridView.OptionsBehavior.Editable = false;
            this.sqlFetchGridControl_tableOrView.GridView.OptionsSelection.MultiSelect = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_tableOrView, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_tableOrView, "");
            this.sqlFetchGridControl_tableOrView.Location = new System.Drawing.Point(12, 32);
            this.sqlFetchGridControl_tableOrView.MainView = this.sqlFetchGridControl_tableOrView.GridView;
            this.sqlFetchGridControl_tableOrView.Name = "sqlFetchGridControl_tableOrView";
            this.sqlFetchGridControl_tableOrView.Parameters = null;
            this.sqlFetchGridControl_tableOrView.Size = new System.Drawing.Size(399, 228);
            this.sqlFetchGridControl_tableOrView.Sql = null;
            this.sqlFetchGridControl_tableOrView.SqlScript = null;
            this.sqlFetchGridControl_tableOrView.TabIndex = 0;
            this.sqlFetchGridControl_tableOrView.Trl = null;
            this.sqlFetchGridControl_tableOrView.ViewCollection.AddRange(new BaseView[] {
                this.sqlFetchGridControl_tableOrView.GridView});
            this.sqlFetchGridControl_tableOrView.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
            // 
            // xtraTabPage_fireEvent
            // 
            this.xtraTabPage_fireEvent.Controls.Add(this.checkedListBox_updateOfColumns);
            this.xtraTabPage_fireEvent.Controls.Add(this.checkEdit_updateOfColumns);
            this.xtraTabPage_fireEvent.Controls.Add(this.checkEdit_update);
            this.xtraTabPage_fireEvent.Controls.Add(this.checkEdit_delete);
            this.xtraTabPage_fireEvent.Controls.Add(this.checkEdit_insert);
            this.xtraTabPage_fireEvent.Controls.Add(this.labelControl3);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_fireEvent, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_fireEvent, "");
            this.xtraTabPage_fireEvent.Name = "xtraTabPage_fireEvent";
            this.xtraTabPage_fireEvent.Size = new System.Drawing.Size(423, 298);
            this.xtraTabPage_fireEvent.Text = "Fire Events";
            // 
            // checkedListBox_updateOfColumns
            // 
            this.checkedListBox_updateOfColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox_updateOfColumns.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.checkedListBox_updateOfColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.checkedListBox_updateOfColumns, "");
            this.checkedListBox_updateOfColumns.Location = new System.Drawing.Point(10, 123);
            this.checkedListBox_updateOfColumns.Name = "sqlFetchGridContrl_updateOfColumns";
            this.checkedListBox_updateOfColumns.Size = new System.Drawing.Size(401, 163);
            this.checkedListBox_updateOfColumns.TabIndex = 5;
            // 
            // checkEdit_updateOfColumns
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit_updateOfColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit_updateOfColumns, "");
            this.checkEdit_updateOfColumns.Location = new System.Drawing.Point(9, 99);
            this.checkEdit_updateOfColumns.Name = "checkEdit_updateOfColumns";
            this.checkEdit_updateOfColumns.Properties.Caption = "Update of columns";
            this.checkEdit_updateOfColumns.Size = new System.Drawing.Size(115, 19);
            this.checkEdit_updateOfColumns.TabIndex = 4;
            this.checkEdit_updateOfColumns.CheckedChanged += new System.EventHandler(this.eventCheckBox_CheckedChanged);
            // 
            // checkEdit_update
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit_update, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit_update, "");
            this.checkEdit_update.Location = new System.Drawing.Point(9, 76);
            this.checkEdit_update.Name = "checkEdit_update";
            this.checkEdit_update.Properties.Caption = "Update";
            this.checkEdit_update.Size = new System.Drawing.Size(64, 19);
            this.checkEdit_update.TabIndex = 3;
            this.checkEdit_update.CheckedChanged += new System.EventHandler(this.eventCheckBox_CheckedChanged);
            // 
            // checkEdit_delete
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit_delete, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit_delete, "");
            this.checkEdit_delete.Location = new System.Drawing.Point(9, 53);
            this.checkEdit_delete.Name = "checkEdit_delete";
            this.checkEdit_delete.Properties.Caption = "Delete";
            this.checkEdit_delete.Size = new System.Drawing.Size(64, 19);
            this.checkEdit_delete.TabIndex = 2;
            this.checkEdit_delete.CheckedChanged += new System.EventHandler(this.eventCheckBox_CheckedChanged);
            // 
            // checkEdit_insert
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit_insert, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit_insert, "");
            this.checkEdit_insert.Location = new System.Drawing.Point(9, 30);
            this.checkEdit_insert.Name = "checkEdit_insert";
            this.checkEdit_insert.Properties.Caption = "Insert";
            this.checkEdit_insert.Size = new System.Drawing.Size(64, 19);
            this.checkEdit_insert.TabIndex = 1;
            this.checkEdit_insert.CheckedChanged += new System.EventHandler(this.eventCheckBox_CheckedChanged);
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new System.Drawing.Point(10, 11);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(101, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Trigger firing events:";
            // 
            // xtraTabPage_level
            // 
            this.xtraTabPage_level.Controls.Add(this.radioGroup_level);
            this.xtraTabPage_level.Controls.Add(this.labelControl4);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_level, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_level, "");
            this.xtraTabPage_level.Name = "xtraTabPage_level";
            this.xtraTabPage_level.Size = new System.Drawing.Size(423, 298);
            this.xtraTabPage_level.Text = "Level";
            // 
            // radioGroup_level
            // 
            this.radioGroup_level.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.radioGroup_level, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup_level, "");
            this.radioGroup_level.Location = new System.Drawing.Point(17, 24);
            this.radioGroup_level.Name = "radioGroup_level";
            this.radioGroup_level.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem("EACH ROW", "Row-level"),
                new RadioGroupItem("EACH STATEMENT", "Statement-level")});
            this.radioGroup_level.Size = new System.Drawing.Size(394, 45);
            this.radioGroup_level.TabIndex = 1;
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            this.labelControl4.Location = new System.Drawing.Point(17, 6);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(77, 13);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "Level of trigger:";
            // 
            // xtraTabPage_when
            // 
            this.xtraTabPage_when.Controls.Add(this.radioGroup_when);
            this.xtraTabPage_when.Controls.Add(this.labelControl5);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_when, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_when, "");
            this.xtraTabPage_when.Name = "xtraTabPage_when";
            this.xtraTabPage_when.Size = new System.Drawing.Size(423, 298);
            this.xtraTabPage_when.Text = "When";
            // 
            // radioGroup_when
            // 
            this.helpTopicProvider.SetHelpFile(this.radioGroup_when, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup_when, "");
            this.radioGroup_when.Location = new System.Drawing.Point(13, 40);
            this.radioGroup_when.Name = "radioGroup_when";
            this.radioGroup_when.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem("before", "Before the event"),
                new RadioGroupItem("INSTEAD OF", "Instead of the event"),
                new RadioGroupItem("after", "After the event")});
            this.radioGroup_when.Size = new System.Drawing.Size(203, 64);
            this.radioGroup_when.TabIndex = 1;
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            this.labelControl5.Location = new System.Drawing.Point(13, 21);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(203, 13);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "When do you want the trigger to be fired?";
            // 
            // xtraTabPage_comment
            // 
            this.xtraTabPage_comment.Controls.Add(this.memoEdit_comment);
            this.xtraTabPage_comment.Controls.Add(this.labelControl6);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_comment, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_comment, "");
            this.xtraTabPage_comment.Name = "xtraTabPage_comment";
            this.xtraTabPage_comment.Size = new System.Drawing.Size(423, 298);
            this.xtraTabPage_comment.Text = "Comment";
            // 
            // memoEdit_comment
            // 
            this.memoEdit_comment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.memoEdit_comment, "");
            this.helpTopicProvider.SetHelpTopic(this.memoEdit_comment, "");
            this.memoEdit_comment.Location = new System.Drawing.Point(13, 35);
            this.memoEdit_comment.Name = "memoEdit_comment";
            this.memoEdit_comment.Size = new System.Drawing.Size(400, 248);
            this.memoEdit_comment.TabIndex = 1;
            // 
            // labelControl6
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
            this.labelControl6.Location = new System.Drawing.Point(13, 17);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(120, 13);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "Comment for the trigger:";
            // 
            // xtraTabPage_body
            // 
            this.xtraTabPage_body.Controls.Add(this.triggerEditControl);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_body, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_body, "");
            this.xtraTabPage_body.Name = "xtraTabPage_body";
            this.xtraTabPage_body.Size = new System.Drawing.Size(423, 298);
            this.xtraTabPage_body.Text = "Trigger Body";
            // 
            // triggerEditControl
            // 
            this.triggerEditControl.AllowDrop = true;
            this.triggerEditControl.AutoList = true;
            this.triggerEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.triggerEditControl.EditorForm = null;
            this.triggerEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.triggerEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.triggerEditControl, "");
            this.triggerEditControl.HighlightDateRangeLabels = false;
            this.triggerEditControl.HighPerformanceMode = false;
            this.triggerEditControl.Location = new System.Drawing.Point(0, 0);
            this.triggerEditControl.Name = "triggerEditControl";
            this.triggerEditControl.ReadOnly = false;
            this.triggerEditControl.ReplaceContentOnFileDrop = false;
            this.triggerEditControl.Size = new System.Drawing.Size(423, 298);
            this.triggerEditControl.TabIndex = 4;
            this.triggerEditControl.UseGlobalSettings = false;
            // 
            // TriggerAddControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TriggerAddControl";
            this.Size = new System.Drawing.Size(429, 326);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage_general.ResumeLayout(false);
            this.xtraTabPage_general.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_triggerName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tableOrView.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tableOrView)).EndInit();
            this.xtraTabPage_fireEvent.ResumeLayout(false);
            this.xtraTabPage_fireEvent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBox_updateOfColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_updateOfColumns.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_update.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_delete.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_insert.Properties)).EndInit();
            this.xtraTabPage_level.ResumeLayout(false);
            this.xtraTabPage_level.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_level.Properties)).EndInit();
            this.xtraTabPage_when.ResumeLayout(false);
            this.xtraTabPage_when.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup_when.Properties)).EndInit();
            this.xtraTabPage_comment.ResumeLayout(false);
            this.xtraTabPage_comment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit_comment.Properties)).EndInit();
            this.xtraTabPage_body.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
