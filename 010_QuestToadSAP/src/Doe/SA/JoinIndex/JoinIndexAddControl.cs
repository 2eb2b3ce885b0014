/*
 * A DevExpress user control that gathers the input for creating a join index: a name, a join type
 * (ON or NATURAL), a left and a right table, and, for ON joins, a list of column pairs. Assigning
 * Trl wires both table grids to one shared catalog query and column layout. Opening the Columns
 * tab loads the chosen tables into the two column trees. Focusing a leaf column on each side
 * enables Add when their types match, and Add appends a pair whose hidden specialValue text is
 * what JoinIndexColumns returns. The public properties read the current selections back for the
 * caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Controls;
using Quest.Toad.TreeList;

namespace Quest.Toad.SAP.Doe.SA.JoinIndex
{
    public class JoinIndexAddControl : BaseUserControl
    {
        /// <summary>
        /// Catalog query shared by both table grids, registered for several server names and
        /// versions in the static constructor.
        /// </summary>
        private static readonly Sql SqlTables;

        /// <summary>
        /// Grid layout (Name, Owner, Type) shared by the left and right table grids.
        /// </summary>
        private static readonly GDColumnInfoCollection ColumnInfoesTables;

        private static readonly GDColumnInfoCollection ColumnInfoesTableColumn;
        /// <summary>
        /// Context set through Trl; its parser schema and connection are used to build a TableTrl
        /// for each chosen table.
        /// </summary>
        private ITrl trl;

        private IContainer components;
        private XtraTabControl xtraTabControl;
        private XtraTabPage xtraTabPage_general;
        private XtraTabPage xtraTabPage_columns;
        private LabelControl labelControl2;
        private SqlFetchGridControl sqlFetchGridControl_leftTable;
        private TextEdit textEdit_indexName;
        private LabelControl labelControl1;
        private LabelControl labelControl6;
        private TreeListColumn treeListColumn_tableColumn;
        private SqlFetchGridControl sqlFetchGridControl_rightTable;
        private ComboBoxEdit comboBoxEdit_joinIndexType;
        private LabelControl labelControl7;
        private TableTreeListControl tableTreeListControl_leftTable;
        private TableTreeListControl tableTreeListControl_rightTable;
        private SimpleButton simpleButton_remove;
        private SimpleButton simpleButton_add;
        private TreeListColumn treeListColumn3;
        private TreeListColumn treeListColumn4;
        private TreeListColumn treeListColumn1;
        private TreeListColumn treeListColumn2;
        private ToadTreeList toadTreeList_joinIndexEntry;
        private TreeListColumn treeListColumn5;
        private TreeListColumn treeListColumn6;

        static JoinIndexAddControl()
        {
            SqlTables = new Sql(typeof(JoinIndexAddControl), "SqlTables", "List tables that will be added indexes to");

            ColumnInfoesTables = new GDColumnInfoCollection();
            ColumnInfoesTableColumn = new GDColumnInfoCollection();

            // The query returns tables whose table_type is 1 or 3 and whose join_id is null or 0.
            // Because the dbspace join also requires P.existing_obj IS NULL, rows failing that get
            // a null F and are then dropped by the store_type filter. The literal 'Table' column
            // feeds the Type column of the grids.
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("T.table_id, T.creator, T.object_id, T.table_name, U.user_name,  ");
            sql.AppendLine("T.table_type, F.dbspace_id, F.dbspace_name, T.commit_action,  ");
            sql.AppendLine("T.share_type, P.existing_obj, P.srvid, P.remote_location,  ");
            sql.AppendLine("S.srvclass, T.\"replicate\", T.\"encrypted\", T.pct_free, T.count,  ");
            sql.AppendLine("R.remarks, IT.join_id, OB.creation_time, IT.update_time, PK.column_id ,'Table' as type ");
            sql.AppendLine("FROM SYS.SYSTAB T JOIN SYS.SYSUSER U ON U.user_id = T.creator  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSSERVER S ON S.srvid = P.srvid  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSDBSPACE F ON F.dbspace_id = T.dbspace_id     ");
            sql.AppendLine("AND T.table_type in (1,3) AND P.existing_obj IS NULL  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = T.object_id  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSIQTAB IT ON IT.table_id = T.table_id  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSOBJECT OB ON OB.object_id = T.object_id  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSPARTITIONKEY PK ON PK.partitioned_object_id = T.object_id  ");
            sql.AppendLine("WHERE T.table_type IN ( 1, 3 ) AND (IT.join_id IS NULL OR IT.join_id = 0)   ");
            sql.AppendLine("and F.store_type=2 ");
            sql.AppendLine("ORDER BY T.table_name, U.user_name;");
            // The identical text is registered under each listed server name and version, so
            // whichever entry the Sql object chooses, the query is the same.
            SqlTables.Add(sql.ToString(), "IQ", "12.7.0");
            SqlTables.Add(sql.ToString(), "IQ", "12.0.0");
            SqlTables.Add(sql.ToString(), "IQ", "15.0.0");
            SqlTables.Add(sql.ToString(), "SQLAnywhere", "9.0.0");
            SqlTables.Add(sql.ToString(), "SQLAnywhere", "12.0.0");
            SqlTables.Add(sql.ToString(), "SQLAnywhere", "15.0.0");

            // tables grid
            GDColumnInfo name = new GDColumnInfo();
            // FieldName values must match the query's column names table_name, user_name and type;
            // VisibleIndex 1 to 3 orders the columns Name, Owner, Type.
            name.Caption = "Name";
            name.FieldName = "table_name";
            name.Name = "name";
            name.Visible = true;
            name.VisibleIndex = 1;

            GDColumnInfo owner = new GDColumnInfo();
            owner.Caption = "Owner";
            owner.FieldName = "user_name";
            owner.Name = "owner";
            owner.Visible = true;
            owner.VisibleIndex = 2;

            GDColumnInfo type = new GDColumnInfo();
            type.Caption = "Type";
            type.FieldName = "type";
            type.Name = "type";
            type.Visible = true;
            type.VisibleIndex = 3;

            ColumnInfoesTables.AddRange(new GDColumnInfo[] { name, owner, type });
        }

        public string IndexName
        {
            get { return textEdit_indexName.Text; }
        }

        public string IndexType
        {
            get { return comboBoxEdit_joinIndexType.Text; }
        }

        /// <summary>
        /// Takes the first selected row's table_name, or an empty string when no row is selected.
        /// </summary>
        public string LeftTableName
        {
            get
            {
                string tableName = sqlFetchGridControl_leftTable.GetSelectedColumnsValue("table_name").Length > 0 ? sqlFetchGridControl_leftTable.GetSelectedColumnsValue("table_name")[0].ToString() : string.Empty;
                return tableName;
            }
        }

        public string LeftTableOwner
        {
            get
            {
                string owner = sqlFetchGridControl_leftTable.GetSelectedColumnsValue("user_name").Length > 0 ? sqlFetchGridControl_leftTable.GetSelectedColumnsValue("user_name")[0].ToString() : string.Empty;
                return owner;
            }
        }

        /// <summary>
        /// Unlike the left side, this reads the single selected value and calls ToString on it
        /// directly, with no empty-string fallback.
        /// </summary>
        public string RightTableName
        {
            get
            {
                string tableName = sqlFetchGridControl_rightTable.GetSingleSelectedColumnsValue("table_name").ToString();
                return tableName;
            }
        }

        public string RightTableOwner
        {
            get
            {
                string owner = sqlFetchGridControl_rightTable.GetSingleSelectedColumnsValue("user_name").ToString();
                return owner;
            }
        }

        /// <summary>
        /// Returns the hidden specialValue of each top-level entry in list order, for example
        /// "T1"."a"="T2"."b". An empty list gives an empty array.
        /// </summary>
        public string[] JoinIndexColumns
        {
            get
            {
                var result = new System.Collections.Generic.List<string>();

                if (toadTreeList_joinIndexEntry.Nodes.Count == 0)
                {
                    return result.ToArray();
                }
                foreach (TreeListNode node in toadTreeList_joinIndexEntry.Nodes)
                {
                    var column = node.GetValue("specialValue").ToString();
                    result.Add(column);
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// Reads the same combo text as IndexType.
        /// </summary>
        public string JoinIndexType
        {
            get { return comboBoxEdit_joinIndexType.Text; }
        }

        public ITrl Trl
        {
            get
            {
                return trl;
            }
            // A null value, or any value in design mode, is ignored and the previous context is
            // kept. Otherwise both grids receive the shared layout, this context and the shared
            // query.
            set
            {
                if (Global.InDesignMode) return;
                if (value == null) return;

                trl = value;
                if (sqlFetchGridControl_leftTable != null)
                {
                    (sqlFetchGridControl_leftTable).ColumnInfoes = ColumnInfoesTables;
                    (sqlFetchGridControl_leftTable).Trl = this.Trl;
                    (sqlFetchGridControl_leftTable).Sql = SqlTables;
                }
                if (sqlFetchGridControl_rightTable != null)
                {
                    (sqlFetchGridControl_rightTable).ColumnInfoes = ColumnInfoesTables;
                    (sqlFetchGridControl_rightTable).Trl = this.Trl;
                    (sqlFetchGridControl_rightTable).Sql = SqlTables;
                }
            }
        }

        /// <summary>
        /// Forces single-row selection, overriding the designer's MultiSelect = true, so the
        /// selected-value lookups refer to one row. SelectedIndex 0 selects "ON", the first item.
        /// </summary>
        public JoinIndexAddControl()
        {
            InitializeComponent();
            (sqlFetchGridControl_leftTable.GridView).OptionsSelection.MultiSelect = false;
            (sqlFetchGridControl_rightTable.GridView).OptionsSelection.MultiSelect = false;
            comboBoxEdit_joinIndexType.SelectedIndex = 0;
            toadTreeList_joinIndexEntry.SelectImageList = Global.ImageList;
            toadTreeList_joinIndexEntry.StateImageList = Global.ImageList;
        }

        /// <summary>
        /// Recognises the Columns tab by its caption text, so renaming that page disables this
        /// logic.
        /// </summary>
        private void xtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            string pageText = xtraTabControl.SelectedTabPage.Text;

            if ("Columns".Equals(pageText))
            {
                string leftTable = sqlFetchGridControl_leftTable.GetSingleSelectedColumnsValue("table_name").ToString();
                string leftOwner = sqlFetchGridControl_leftTable.GetSingleSelectedColumnsValue("user_name").ToString();

                string rightTable = sqlFetchGridControl_rightTable.GetSingleSelectedColumnsValue("table_name").ToString();
                string rightOwner = sqlFetchGridControl_rightTable.GetSingleSelectedColumnsValue("user_name").ToString();

                // Choosing the same owner and name on both sides shows a warning and sends the
                // user back to the General tab (index 0).
                if (leftTable.Equals(rightTable) && leftOwner.Equals(rightOwner))
                {
                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Warning, Global.GetString("Invalid for selecting the same table"),
                        Global.GetString("Can't selecting the same table for left and right table."), null, null, "", "");
                    xtraTabControl.SelectedTabPageIndex = 0;
                    return;
                }

                // Set when either column tree is given a new table; this decides whether existing
                // entries are discarded.
                bool load = false;

                if (sqlFetchGridControl_leftTable != null)
                {
                    string tableName = tableTreeListControl_leftTable.TableName;
                    // Rebuilds the left tree only when a table is selected and its name differs
                    // from the one already loaded. Returning to the tab with the same choice
                    // therefore keeps the trees and entries. The comparison is by table name only,
                    // not owner.
                    if (!string.Empty.Equals(leftTable) && !leftTable.Equals(tableName))
                    {
                        string owner = sqlFetchGridControl_leftTable.GetSelectedColumnsValue("user_name").Length > 0 ? sqlFetchGridControl_leftTable.GetSelectedColumnsValue("user_name")[0].ToString() : string.Empty;

                        // Hands the tree a TableTrl describing the chosen table and owner, built
                        // from the stored context's schema and connection.
                        var trl = new TableTrl(this.Trl.Parser.Schema, leftTable, owner, null, this.Trl.Connection);

                        tableTreeListControl_leftTable.TableTrl = trl;
                        load = true;
                    }
                }

                if (tableTreeListControl_rightTable != null)
                {
                    string tableName = tableTreeListControl_rightTable.TableName;
                    if (!string.IsNullOrEmpty(rightTable) && !rightTable.Equals(tableName))
                    {
                        string owner = sqlFetchGridControl_rightTable.GetSingleSelectedColumnsValue("user_name").ToString();
                        var trl = new TableTrl(this.trl.Parser.Schema, rightTable, owner, null, this.Trl.Connection);

                        tableTreeListControl_rightTable.TableTrl = trl;
                        load = true;
                    }
                }

                // Entries refer to the previous tables, so they are all cleared whenever either
                // side gets a new table.
                if(load)
                {
                    //force to clear join node.
                    toadTreeList_joinIndexEntry.ClearNodes();
                }
            }
        }

        private void tableTreeListControl_leftTable_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            UpdateAddButtonStatus();
        }

        private void tableTreeListControl_rightTable_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            UpdateAddButtonStatus();
        }

        /// <summary>
        /// Add is enabled only when both trees have a focused node, neither node has children, and
        /// their type texts are equal. If either focused node is null, the button keeps its current
        /// state.
        /// </summary>
        private void UpdateAddButtonStatus()
        {
            TreeListNode left = tableTreeListControl_leftTable.FocusedNode;
            TreeListNode right = tableTreeListControl_rightTable.FocusedNode;

            if (left == null || right == null)
            {
                return;
            }

            // A node with child nodes is a grouping node rather than a single column, so it cannot
            // form a pair.
            if (left.Nodes.Count > 0 || right.Nodes.Count > 0)
            {
                //sub node can't add.
                simpleButton_add.Enabled = false;
                return;
            }

            // For example, "a (integer)" and "b (integer)" both yield "integer)" and enable Add,
            // while "integer)" against "char(10))" disables it.
            string leftType = GetColumnType(left);
            string rightType = GetColumnType(right);
            if (!leftType.Equals(rightType))
            {
                //data type not same
                simpleButton_add.Enabled = false;
                return;
            }

            simpleButton_add.Enabled = true;
        }

        /// <summary>
        /// Returns the display text of the node's "column" field after the first "(". For "id
        /// (int)" this gives "int)". Text without "(" makes IndexOf return -1, so Substring(0)
        /// returns the whole text.
        /// </summary>
        private string GetColumnType(TreeListNode node)
        {
            string column = node.GetDisplayText("column");
            int idx = column.IndexOf("(");
            string type = column.Substring(idx + 1);
            return type;
        }

        /// <summary>
        /// Column names come from the Name of the ITrl stored in each focused node's Tag. The
        /// visible text is owner.table.column=owner.table.column, while the hidden specialValue
        /// holds only quoted "table"."column" pairs without owners. No duplicate check is made, so
        /// pressing Add twice appends the same pair twice.
        /// </summary>
        private void simpleButton_add_Click(object sender, EventArgs e)
        {
            string tableLeft = LeftTableName;
            string ownerLeft = LeftTableOwner;
            string columnLeft = ((ITrl)tableTreeListControl_leftTable.FocusedNode.Tag).Name;

            string tableRight = RightTableName;
            string ownerRight = RightTableOwner;
            string columnRight = ((ITrl)tableTreeListControl_rightTable.FocusedNode.Tag).Name;

            string join = ownerLeft + "." + LeftTableName + "." + columnLeft + "=" + RightTableOwner + "." + tableRight + "." + columnRight;
            string join2 = string.Format("\"{0}\".\"{1}\"=\"{2}\".\"{3}\"", tableLeft, columnLeft, tableRight, columnRight);

            // Image index 507 from Global.ImageList is used for both the select and state images.
            TreeListNode newNode = toadTreeList_joinIndexEntry.AppendNode(new object[] { join }, -1, 507, -1, 507);
            newNode.SetValue("specialValue", join2);

            // Remove becomes available once at least one entry exists.
            simpleButton_remove.Enabled = true;
        }

        /// <summary>
        /// Removes only the focused entry and does nothing when none is focused. Remove is disabled
        /// again when the list becomes empty.
        /// </summary>
        private void simpleButton_remove_Click(object sender, EventArgs e)
        {
            TreeListNode focused = toadTreeList_joinIndexEntry.FocusedNode;
            if (focused == null)
            {
                return;
            }

            toadTreeList_joinIndexEntry.Nodes.Remove(focused);

            if (toadTreeList_joinIndexEntry.Nodes.Count == 0)
            {
                simpleButton_remove.Enabled = false;
            }
        }

        /// <summary>
        /// NATURAL hides the Columns tab, but entries already added stay in the list and are still
        /// returned by JoinIndexColumns.
        /// </summary>
        private void comboBoxEdit_joinIndexType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string type = comboBoxEdit_joinIndexType.Text;

            //natural join doesn't need to add columns.
            if ("NATURAL".Equals(type))
            {
                xtraTabPage_columns.PageVisible = false;
            }
            else
            {
                xtraTabPage_columns.PageVisible = true;
            }
        }

        /// <summary>
        /// Disposes designer-created components before the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both grids start with MultiSelect true, which the constructor
        /// overrides. Add and Remove start disabled. The specialValue tree columns are never made
        /// visible, so they carry hidden data only.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl = new XtraTabControl();
            this.xtraTabPage_general = new XtraTabPage();
            this.comboBoxEdit_joinIndexType = new ComboBoxEdit();
            this.labelControl7 = new LabelControl();
            this.sqlFetchGridControl_rightTable = new SqlFetchGridControl();
            this.labelControl2 = new LabelControl();
            this.sqlFetchGridControl_leftTable = new SqlFetchGridControl();
            this.textEdit_indexName = new TextEdit();
            this.labelControl1 = new LabelControl();
            this.xtraTabPage_columns = new XtraTabPage();
            this.toadTreeList_joinIndexEntry = new ToadTreeList();
            this.treeListColumn5 = new TreeListColumn();
            this.treeListColumn6 = new TreeListColumn();
            this.simpleButton_remove = new SimpleButton();
            this.simpleButton_add = new SimpleButton();
            this.tableTreeListControl_rightTable = new TableTreeListControl();
            this.treeListColumn3 = new TreeListColumn();
            this.treeListColumn4 = new TreeListColumn();
            this.tableTreeListControl_leftTable = new TableTreeListControl();
            this.treeListColumn1 = new TreeListColumn();
            this.treeListColumn2 = new TreeListColumn();
            this.labelControl6 = new LabelControl();
            this.treeListColumn_tableColumn = new TreeListColumn();
            ((ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabPage_general.SuspendLayout();
            ((ISupportInitialize)(this.comboBoxEdit_joinIndexType.Properties)).BeginInit();
            ((ISupportInitialize)(this.sqlFetchGridControl_rightTable)).BeginInit();
            ((ISupportInitialize)(this.sqlFetchGridControl_leftTable)).BeginInit();
            ((ISupportInitialize)(this.textEdit_indexName.Properties)).BeginInit();
            this.xtraTabPage_columns.SuspendLayout();
            ((ISupportInitialize)(this.toadTreeList_joinIndexEntry)).BeginInit();
            ((ISupportInitialize)(this.tableTreeListControl_rightTable)).BeginInit();
            ((ISupportInitialize)(this.tableTreeListControl_leftTable)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl, "");
            this.xtraTabControl.Location = new Point(0, 0);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.xtraTabPage_general;
            this.xtraTabControl.Size = new Size(620, 401);
            this.xtraTabControl.TabIndex = 0;
            this.xtraTabControl.TabPages.AddRange(new XtraTabPage[] { this.xtraTabPage_general, this.xtraTabPage_columns });
            this.xtraTabControl.SelectedPageChanged += new TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // 
            // xtraTabPage_general
            // 
            this.xtraTabPage_general.Controls.Add(this.comboBoxEdit_joinIndexType);
            this.xtraTabPage_general.Controls.Add(this.labelControl7);
            this.xtraTabPage_general.Controls.Add(this.sqlFetchGridControl_rightTable);
            this.xtraTabPage_general.Controls.Add(this.labelControl2);
            this.xtraTabPage_general.Controls.Add(this.sqlFetchGridControl_leftTable);
            this.xtraTabPage_general.Controls.Add(this.textEdit_indexName);
            this.xtraTabPage_general.Controls.Add(this.labelControl1);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_general, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_general, "");
            this.xtraTabPage_general.Name = "xtraTabPage_general";
            this.xtraTabPage_general.Size = new Size(614, 373);
            this.xtraTabPage_general.Text = "General";
            // 
            // comboBoxEdit_joinIndexType
            // 
            this.comboBoxEdit_joinIndexType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.comboBoxEdit_joinIndexType, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxEdit_joinIndexType, "");
            this.comboBoxEdit_joinIndexType.Location = new Point(96, 35);
            this.comboBoxEdit_joinIndexType.Name = "comboBoxEdit_joinIndexType";
            this.comboBoxEdit_joinIndexType.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.comboBoxEdit_joinIndexType.Properties.Items.AddRange(new object[] { "ON", "NATURAL" });
            this.comboBoxEdit_joinIndexType.Size = new Size(504, 20);
            this.comboBoxEdit_joinIndexType.TabIndex = 6;
            this.comboBoxEdit_joinIndexType.SelectedIndexChanged += new EventHandler(this.comboBoxEdit_joinIndexType_SelectedIndexChanged);
            // 
            // labelControl7
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl7, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl7, "");
            this.labelControl7.Location = new Point(1, 37);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new Size(90, 13);
            this.labelControl7.TabIndex = 5;
            this.labelControl7.Text = "Type of join index:";
            // 
            // sqlFetchGridControl_rightTable
            // 
            this.sqlFetchGridControl_rightTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.sqlFetchGridControl_rightTable.Connection = null;
            this.sqlFetchGridControl_rightTable.GridView.GridControl = this.sqlFetchGridControl_rightTable;
            this.sqlFetchGridControl_rightTable.GridView.Name = "gridView";
            this.sqlFetchGridControl_rightTable.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_rightTable.GridView.OptionsSelection.MultiSelect = true;
            this.sqlFetchGridControl_rightTable.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_rightTable, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_rightTable, "");
            this.sqlFetchGridControl_rightTable.Location = new Point(11, 213);
            this.sqlFetchGridControl_rightTable.MainView = this.sqlFetchGridControl_rightTable.GridView;
            this.sqlFetchGridControl_rightTable.Name = "sqlFetchGridControl_rightTable";
            this.sqlFetchGridControl_rightTable.Parameters = null;
            this.sqlFetchGridControl_rightTable.Size = new Size(589, 157);
            this.sqlFetchGridControl_rightTable.Sql = null;
            this.sqlFetchGridControl_rightTable.SqlScript = null;
            this.sqlFetchGridControl_rightTable.TabIndex = 4;
            this.sqlFetchGridControl_rightTable.Trl = null;
            this.sqlFetchGridControl_rightTable.ViewCollection.AddRange(new BaseView[] { this.sqlFetchGridControl_rightTable.GridView });
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new Point(3, 66);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(153, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Left and right table for this join:";
            // 
            // sqlFetchGridControl_leftTable
            // 
            this.sqlFetchGridControl_leftTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.sqlFetchGridControl_leftTable.ColumnInfoes = null;
            this.sqlFetchGridControl_leftTable.Connection = null;
            this.sqlFetchGridControl_leftTable.GridView.GridControl = this.sqlFetchGridControl_leftTable;
            this.sqlFetchGridControl_leftTable.GridView.Name = "gridView";
            this.sqlFetchGridControl_leftTable.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_leftTable.GridView.OptionsSelection.MultiSelect = true;
            this.sqlFetchGridControl_leftTable.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_leftTable, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_leftTable, "");
            this.sqlFetchGridControl_leftTable.Location = new Point(11, 85);
            this.sqlFetchGridControl_leftTable.MainView = this.sqlFetchGridControl_leftTable.GridView;
            this.sqlFetchGridControl_leftTable.Name = "sqlFetchGridControl_leftTable";
            this.sqlFetchGridControl_leftTable.Parameters = null;
            this.sqlFetchGridControl_leftTable.Size = new Size(589, 122);
            this.sqlFetchGridControl_leftTable.Sql = null;
            this.sqlFetchGridControl_leftTable.SqlScript = null;
            this.sqlFetchGridControl_leftTable.TabIndex = 2;
            this.sqlFetchGridControl_leftTable.Trl = null;
            this.sqlFetchGridControl_leftTable.ViewCollection.AddRange(new BaseView[] { this.sqlFetchGridControl_leftTable.GridView });
            // 
            // textEdit_indexName
            // 
            this.textEdit_indexName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.textEdit_indexName, "");
            this.helpTopicProvider.SetHelpTopic(this.textEdit_indexName, "");
            this.textEdit_indexName.Location = new Point(96, 7);
            this.textEdit_indexName.Name = "textEdit_indexName";
            this.textEdit_indexName.Size = new Size(504, 20);
            this.textEdit_indexName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new Point(11, 10);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(81, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Join index name:";
            // 
            // xtraTabPage_columns
            // 
            this.xtraTabPage_columns.Controls.Add(this.toadTreeList_joinIndexEntry);
            this.xtraTabPage_columns.Controls.Add(this.simpleButton_remove);
            this.xtraTabPage_columns.Controls.Add(this.simpleButton_add);
            this.xtraTabPage_columns.Controls.Add(this.tableTreeListControl_rightTable);
            this.xtraTabPage_columns.Controls.Add(this.tableTreeListControl_leftTable);
            this.xtraTabPage_columns.Controls.Add(this.labelControl6);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_columns, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_columns, "");
            this.xtraTabPage_columns.Name = "xtraTabPage_columns";
            this.xtraTabPage_columns.Size = new Size(614, 373);
            this.xtraTabPage_columns.Text = "Columns";
            // 
            // toadTreeList_joinIndexEntry
            // 
            this.toadTreeList_joinIndexEntry.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.toadTreeList_joinIndexEntry.Columns.AddRange(new TreeListColumn[] { this.treeListColumn5, this.treeListColumn6 });
            this.helpTopicProvider.SetHelpFile(this.toadTreeList_joinIndexEntry, "");
            this.helpTopicProvider.SetHelpTopic(this.toadTreeList_joinIndexEntry, "");
            this.toadTreeList_joinIndexEntry.Location = new Point(2, 227);
            this.toadTreeList_joinIndexEntry.Name = "toadTreeList_joinIndexEntry";
            this.toadTreeList_joinIndexEntry.OptionsBehavior.AllowIncrementalSearch = true;
            this.toadTreeList_joinIndexEntry.OptionsBehavior.AutoNodeHeight = false;
            this.toadTreeList_joinIndexEntry.OptionsPrint.UsePrintStyles = true;
            this.toadTreeList_joinIndexEntry.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.toadTreeList_joinIndexEntry.Size = new Size(539, 146);
            this.toadTreeList_joinIndexEntry.TabIndex = 7;
            this.toadTreeList_joinIndexEntry.TreeLineStyle = LineStyle.Percent50;
            // 
            // treeListColumn5
            // 
            this.treeListColumn5.Caption = "Join Index Columns";
            this.treeListColumn5.FieldName = "joinIndexColumns";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.Visible = true;
            this.treeListColumn5.VisibleIndex = 0;
            // 
            // treeListColumn6
            // 
            this.treeListColumn6.Caption = "treeListColumn6";
            this.treeListColumn6.FieldName = "specialValue";
            this.treeListColumn6.Name = "treeListColumn6";
            // 
            // simpleButton_remove
            // 
            this.simpleButton_remove.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.simpleButton_remove.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.simpleButton_remove, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButton_remove, "");
            this.simpleButton_remove.Location = new Point(547, 254);
            this.simpleButton_remove.Name = "simpleButton_remove";
            this.simpleButton_remove.Size = new Size(64, 21);
            this.simpleButton_remove.TabIndex = 6;
            this.simpleButton_remove.Text = "Remove";
            this.simpleButton_remove.Click += new EventHandler(this.simpleButton_remove_Click);
            // 
            // simpleButton_add
            // 
            this.simpleButton_add.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.simpleButton_add.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.simpleButton_add, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButton_add, "");
            this.simpleButton_add.Location = new Point(547, 227);
            this.simpleButton_add.Name = "simpleButton_add";
            this.simpleButton_add.Size = new Size(64, 21);
            this.simpleButton_add.TabIndex = 5;
            this.simpleButton_add.Text = "Add";
            this.simpleButton_add.Click += new EventHandler(this.simpleButton_add_Click);
            // 
            // tableTreeListControl_rightTable
            // 
            this.tableTreeListControl_rightTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableTreeListControl_rightTable.Columns.AddRange(new TreeListColumn[] { this.treeListColumn3, this.treeListColumn4 });
            this.helpTopicProvider.SetHelpFile(this.tableTreeListControl_rightTable, "");
            this.helpTopicProvider.SetHelpTopic(this.tableTreeListControl_rightTable, "");
            this.tableTreeListControl_rightTable.Location = new Point(314, 26);
            this.tableTreeListControl_rightTable.Name = "tableTreeListControl_rightTable";
            this.tableTreeListControl_rightTable.OptionsBehavior.Editable = false;
            this.tableTreeListControl_rightTable.OptionsPrint.UsePrintStyles = true;
            this.tableTreeListControl_rightTable.Size = new Size(297, 196);
            this.tableTreeListControl_rightTable.TabIndex = 3;
            this.tableTreeListControl_rightTable.TableTrl = null;
            this.tableTreeListControl_rightTable.Trl = null;
            this.tableTreeListControl_rightTable.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.tableTreeListControl_rightTable_FocusedNodeChanged);
            // 
            // treeListColumn3
            // 
            this.treeListColumn3.Caption = "Column";
            this.treeListColumn3.FieldName = "column";
            this.treeListColumn3.MinWidth = 33;
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.Visible = true;
            this.treeListColumn3.VisibleIndex = 0;
            this.treeListColumn3.Width = 92;
            // 
            // treeListColumn4
            // 
            this.treeListColumn4.Caption = "treeListColumn4";
            this.treeListColumn4.FieldName = "specialValue";
            this.treeListColumn4.Name = "treeListColumn4";
            // 
            // tableTreeListControl_leftTable
            // 
            this.tableTreeListControl_leftTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableTreeListControl_leftTable.Columns.AddRange(new TreeListColumn[] { this.treeListColumn1, this.treeListColumn2 });
            this.helpTopicProvider.SetHelpFile(this.tableTreeListControl_leftTable, "");
            this.helpTopicProvider.SetHelpTopic(this.tableTreeListControl_leftTable, "");
            this.tableTreeListControl_leftTable.Location = new Point(2, 26);
            this.tableTreeListControl_leftTable.Name = "tableTreeListControl_leftTable";
            this.tableTreeListControl_leftTable.OptionsBehavior.Editable = false;
            this.tableTreeListControl_leftTable.OptionsPrint.UsePrintStyles = true;
            this.tableTreeListControl_leftTable.Size = new Size(306, 196);
            this.tableTreeListControl_leftTable.TabIndex = 2;
            this.tableTreeListControl_leftTable.TableTrl = null;
            this.tableTreeListControl_leftTable.Trl = null;
            this.tableTreeListControl_leftTable.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.tableTreeListControl_leftTable_FocusedNodeChanged);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "Column";
            this.treeListColumn1.FieldName = "column";
            this.treeListColumn1.MinWidth = 33;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 92;
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "treeListColumn2";
            this.treeListColumn2.FieldName = "specialValue";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // labelControl6
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
            this.labelControl6.Location = new Point(11, 7);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new Size(88, 13);
            this.labelControl6.TabIndex = 1;
            this.labelControl6.Text = "Available columns:";
            // 
            // treeListColumn_tableColumn
            // 
            this.treeListColumn_tableColumn.Caption = "Columns";
            this.treeListColumn_tableColumn.FieldName = "Columns";
            this.treeListColumn_tableColumn.MinWidth = 33;
            this.treeListColumn_tableColumn.Name = "treeListColumn_tableColumn";
            this.treeListColumn_tableColumn.Visible = true;
            this.treeListColumn_tableColumn.VisibleIndex = 0;
            this.treeListColumn_tableColumn.Width = 92;
            // 
            // JoinIndexAddControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "JoinIndexAddControl";
            this.Size = new Size(620, 401);
            ((ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.xtraTabPage_general.ResumeLayout(false);
            this.xtraTabPage_general.PerformLayout();
            ((ISupportInitialize)(this.comboBoxEdit_joinIndexType.Properties)).EndInit();
            ((ISupportInitialize)(this.sqlFetchGridControl_rightTable)).EndInit();
            ((ISupportInitialize)(this.sqlFetchGridControl_leftTable)).EndInit();
            ((ISupportInitialize)(this.textEdit_indexName.Properties)).EndInit();
            this.xtraTabPage_columns.ResumeLayout(false);
            this.xtraTabPage_columns.PerformLayout();
            ((ISupportInitialize)(this.toadTreeList_joinIndexEntry)).EndInit();
            ((ISupportInitialize)(this.tableTreeListControl_rightTable)).EndInit();
            ((ISupportInitialize)(this.tableTreeListControl_leftTable)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
