/*
 * Shows the foreign-key links of one Oracle table as two tree lists that load more levels when a
 * node is clicked. CreateTrl builds a list trl whose Sql finds other tables' foreign keys that
 * point at the given owner and table. CreateControl creates or reuses the control, and assigning
 * Trl subscribes to Updated so that each refresh rebuilds the top tree from the trl's FastTable.
 * The bottom tree is filled directly from a ParentTableRefsTrl for the same table. In both trees
 * each row node gets a blank placeholder child and a Tag of owner and table name. Clicking a node
 * runs GetChildTables, which fetches that table's rows once and writes them into the placeholder
 * and new siblings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.TreeList;
using DevExpress.XtraTreeList.Columns;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;

using Quest.Toad.ActionManagement;
using Quest.FastData;

using NJFLib.Controls;
using Quest.Toad.Oracle.Trl.Tables;
using DevExpress.XtraBars;


namespace Quest.Toad.Oracle.Dov {
	public sealed class TableReferenceViewControl : Quest.Toad.Controls.BaseUserControl, IExtendedSimpleExtensible {
        #region Member

        /// <summary>
        /// One Sql shared by every instance. It holds the statement variants that Init registers,
        /// and CreateTrl hands it to each trl it builds.
        /// </summary>
        private static readonly Sql
            ListReferences = new Sql(typeof(TableTrl), "ListReferences", "List references for a specific table.");

		/// <summary>
		/// Reads the sys dictionary tables directly. For each constraint pointing at the :f1 owner
		/// and :f2 table, it returns one row per column of the referenced constraint. The column
		/// name is InitCap'd and cut to 30 characters. The output column names match the non-DBA
		/// variant, so the tree code reads either one by name.
		/// </summary>
		private static string sqlGetRefTablesDba =
            "select  ro.name table_name,\n" +
            "    substr(InitCap(cc.COLUMN_NAME), 1, 30) column_name, cc.POSITION,\n" +
            "     cn.NAME constraint_name, ru.name owner,\n" +
            "     decode(C.refact, 1, 'CASCADE', 2, 'SET NULL', 'NO ACTION') DELETE_RULE \n" +
            "  from   sys.obj$ o, sys.user$ u, sys.con$ cn, sys.CDEF$ c, sys.obj$ ro,\n" +
            "     dba_cons_columns cc, sys.CON$ rcn, sys.user$ ru\n" +
            "      where  o.OWNER#      = u.USER#\n" +
            "      and    u.NAME        = :f1\n" +
            "      and    o.NAME        = :f2\n" +
            "      and    c.ROBJ#       = o.obj#\n" +
            "      and    c.CON#        = cn.CON#\n" +
            "      and    ro.OBJ#       = c.OBJ#\n" +
            "      and    cc.OWNER      = u.name\n" +
            "      and    cc.TABLE_NAME = o.name\n" +
            "      and    rcn.CON#      = c.RCON#\n" +
            "      and    cn.OWNER#     = ru.user#\n" +
            "      and    c.TYPE#       = 4\n" +
            "      and    cc.CONSTRAINT_NAME = rcn.NAME\n" +
            "      order by rU.NAME, RO.name, CN.NAME, CC.POSITION";
        
        /// <summary>
        /// Uses the ALL_ views instead. It returns type 'R' constraints whose referenced constraint
        /// and owner belong to :f1.:f2, one row per referenced column position. A two-column key
        /// therefore becomes two tree nodes with the same constraint name.
        /// </summary>
        private static string sqlGetRefTablesNonDba =
            "Select B1.TABLE_NAME, InitCap(C1.COLUMN_NAME) COLUMN_NAME, C1.POSITION,\n" +
            "   B1.CONSTRAINT_NAME, B1.OWNER, b1.delete_rule \n" +
            "   FROM sys.ALL_CONSTRAINTS B1, sys.ALL_CONS_COLUMNS C1\n" +
            "   where B1.R_Constraint_Name = C1.Constraint_name\n" +
            "    And B1.R_Owner=C1.Owner\n" +
            "    And B1.CONSTRAINT_TYPE = 'R' \n" +
            "    And C1.owner = :f1\n" +
            "    And C1.Table_name=:f2\n" +
            "    order by b1.owner, B1.Table_name, B1.CONSTRAINT_NAME, C1.Position"; 

        /// <summary>
        /// TrlParser Type of the trl that last configured this control. CreateControl compares it
        /// to decide whether the old control can be reused.
        /// </summary>
        private string type;

        /// <summary>
        /// For a Type of "TABLE" this yields "ORACLE.TABLE.REFERENTIAL".
        /// </summary>
        public string InvocationPoint {
            get { return "ORACLE." + type + ".REFERENTIAL"; }
        }

        public string ModuleName {
            get { return "DatabaseBrowser"; }
        }

        /// <summary>
        /// This and GetDataTrls give fixed answers: no selection count and no data trls.
        /// </summary>
        public int GetSelCount() {
            return 0;
        }

        public ITrl[] GetDataTrls() {
            return null;
        }

        /// <summary>
        /// Backing field for Trl. Assign it only through that property, so the Updated subscription
        /// is always added and removed in pairs.
        /// </summary>
        private BaseSqlTrl trl;

        /// <summary>
        /// Scratch fields shared by LoadTopTree, LoadBottomTree and GetChildTables. Each row
        /// overwrites them, so they only ever hold the last row's captions.
        /// </summary>
        private string nodeCaption1 = string.Empty;
        private string nodeCaption2 = string.Empty;
        private string nodeCaption3 = string.Empty;
        /// <summary>
        /// Starts empty and is replaced by trl.FastTable on every TrlUpdated.
        /// </summary>
        FastTable refTables = new FastTable();

        private IContainer components;
        private CollapsibleSplitter collapsibleSplitter1;
        private ToadTreeList treeListParentTables;
        private ToadTreeList treeListReferenceBy;
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TableReferenceViewControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Registers both statements under the same "Oracle" and "8.1" keys, tagged "DBA" and
        /// "NONDBA". It must run before a trl built by CreateTrl executes ListReferences.
        /// </summary>
        public static void Init() {
            ListReferences.Add(sqlGetRefTablesDba, "Oracle", "8.1", "DBA");
            ListReferences.Add(sqlGetRefTablesNonDba, "Oracle", "8.1", "NONDBA");
        }

        /// <summary>
        /// The parameter order, schema then object name, matches :f1 (owner) and :f2 (table) in
        /// both statements.
        /// </summary>
        public static ITrl CreateTrl(string uri, Connection conn, string description) {
            ShowTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(CreateControl), new CreateTrlCallback(CreateChildTrl));
            trl.Name = Global.GetString("Referential");
            trl.Sql = ListReferences;
            trl.Description = description;
            TrlParser parser = new TrlParser(uri);
            trl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
            return trl;
        }

        /// <summary>
        /// Returns null, so rows of this list trl open no child trl.
        /// </summary>
        public static ITrl CreateChildTrl(ITrl parent, FastRow row) {
            return null;
        }

        /// <summary>
        /// Reuses oldControl only when it is this control type and has the same TrlParser Type;
        /// otherwise a fresh instance is built.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl) {
            TableReferenceViewControl tableReferenceView = oldControl as TableReferenceViewControl;
            TrlParser par = new TrlParser(trl);
            if (tableReferenceView == null || tableReferenceView.type != par.Type) {
                tableReferenceView = new TableReferenceViewControl();
            }

            // The order of these steps matters. Type is set first, assigning Trl immediately fills
            // the top tree through TrlUpdated, and the bottom tree is then loaded from Parameters.
            // The cast expects the two-element object[] that CreateTrl stored.
            tableReferenceView.type = par.Type;
            tableReferenceView.Trl = trl;
            tableReferenceView.LoadBottomTree((object[])trl.Parameters);
            return tableReferenceView;
        }

        private DevExpress.XtraBars.PopupMenu popupMenu1;

        #region IExtendedSimpleExtensible Members
        public DevExpress.XtraBars.PopupMenu PopupMenu {
            get { return popupMenu1; }
        }

        /// <summary>
        /// The bottom tree is the control reported as main, not the top one.
        /// </summary>
        public Control MainControl {
            get { return treeListParentTables; }
        }

        public DevExpress.XtraBars.Bar Toolbar {
            get { return null; }
        }

        public DevExpress.XtraBars.BarManager BarManager {
            get { return barManager1; }
        }
        #endregion

        #region Properties

        private BaseSqlTrl Trl {
            get { return trl; }
            // Detaches the handler from the previous trl before replacing it, so an old trl can no
            // longer rebuild this control. Dispose sets null to detach the last one.
            set {
                if (trl != null) {
                    trl.Updated -= TrlUpdated;
                }
                trl = value;
                if (trl != null) {
                    trl.Updated += TrlUpdated;
                    TrlUpdated(null, null); // Cause populate of trl data, if already in memory
                }
            }
        }
        #endregion

        #region Eventhandlers

        /// <summary>
        /// Replaces refTables with the trl's current table and rebuilds only the top tree. The
        /// bottom tree is loaded once by CreateControl.
        /// </summary>
        private void TrlUpdated(object sender, EventArgs e) {
            refTables = trl.FastTable;

            LoadTopTree();
        }

        #endregion

        #region Methods
        /// <summary>
        /// ClearNodes runs before FocusedNode is read. The nodes are appended under whatever that
        /// returns, which is the root level when it is null.
        /// </summary>
        private void LoadTopTree() {
            treeListReferenceBy.ClearNodes();
            TreeListNode focusedNode = this.treeListReferenceBy.FocusedNode;

            foreach (FastRow row in refTables.Rows) {
                // Example: OWNER "HR", TABLE_NAME "EMP", COLUMN_NAME "Dept_Id", CONSTRAINT_NAME
                // "EMP_FK" give the captions "HR.EMP", "(Dept_Id) " and "EMP_FK".
                nodeCaption1 = row["OWNER"].ToString() + '.' + row["TABLE_NAME"].ToString();
                nodeCaption2 = "(" + row["COLUMN_NAME"].ToString() + ") ";
                nodeCaption3 = row["CONSTRAINT_NAME"].ToString();

                TreeListNode parentNode = this.treeListReferenceBy.AppendNode(new object[] { nodeCaption1, nodeCaption2, nodeCaption3 }, focusedNode);
                // A blank placeholder child lets the node show an expand button before its own
                // rows are fetched. GetChildTables later fills it in.
                TreeListNode childNode = this.treeListReferenceBy.AppendNode(new object[] { "" }, parentNode);
                // The owner and table name that GetChildTables passes to the query for this node's
                // children.
                parentNode.Tag = new object[] {row["OWNER"].ToString(), row["TABLE_NAME"].ToString()};

            }
        }

        /// <summary>
        /// Copies the current trl's URI parts, swaps in the node's schema and table, tags Extra[0]
        /// and builds a ParentTableRefsTrl on the same connection. It returns that trl's FastTable,
        /// or null when nodeObject is null. It serves both the first bottom level and deeper
        /// bottom-tree clicks.
        /// </summary>
        private FastTable GetBottomDataTable(object[] nodeObject) {
            if (nodeObject != null) {
                TrlParser theParse = new TrlParser(Trl);
                theParse.Schema = nodeObject[0].ToString();
                theParse.DatabaseObject = nodeObject[1].ToString();
                theParse.Extra[0] = "PRIMARYKEYTABLE";
                ParentTableRefsTrl myTrl = new ParentTableRefsTrl(theParse.ToString(), Trl.Connection);

                return myTrl.FastTable;
            }
            return null;
        }

        /// <summary>
        /// Same steps with a different Extra[0] tag and a PrimaryKeyRefTableTrl. It is used only
        /// for deeper levels of the top tree; the top tree's first level comes from ListReferences.
        /// </summary>
        private FastTable GetTopDataTable(object[] nodeObject) {
            if (nodeObject != null) {
                TrlParser theParse = new TrlParser(Trl);
                theParse.Schema = nodeObject[0].ToString();
                theParse.DatabaseObject = nodeObject[1].ToString();
                theParse.Extra[0] = "PARENTTABLEREF";
                PrimaryKeyRefTableTrl mytrl = new PrimaryKeyRefTableTrl(theParse.ToString(), Trl.Connection);

                return mytrl.FastTable;
            }
            return null;
        }

        /// <summary>
        /// Fills the bottom tree the way LoadTopTree fills the top one, but the rows come from
        /// GetBottomDataTable. A null result leaves the tree empty.
        /// </summary>
        private void LoadBottomTree(object[] nodeData) {

            treeListParentTables.ClearNodes();
            TreeListNode focusedNode = this.treeListParentTables.FocusedNode;

            FastTable bottomFt = GetBottomDataTable(nodeData);

            if (bottomFt != null) {
                foreach (FastRow row in bottomFt.Rows) {
                    nodeCaption1 = row["OWNER"].ToString() + '.' + row["TABLE_NAME"].ToString();
                    nodeCaption2 = "(" + row["COLUMN_NAME"].ToString() + ") ";
                    nodeCaption3 = row["CONSTRAINT_NAME"].ToString();

                    TreeListNode parentNode = this.treeListParentTables.AppendNode(new object[] { nodeCaption1, nodeCaption2, nodeCaption3 }, focusedNode);
                    TreeListNode childNode = this.treeListParentTables.AppendNode(new object[] { "" }, parentNode);
                    parentNode.Tag = new object[] { row["OWNER"].ToString(), row["TABLE_NAME"].ToString() };
                }
            }
        }

        /// <summary>
        /// Loads the children of the focused node, at most once per node. The first row overwrites
        /// the blank placeholder in place; each later row is appended as a new child of the focused
        /// node. queryType picks the query: "TOPTREE" or "BOTTOMTREE". Any other value fetches
        /// nothing.
        /// </summary>
        private void GetChildTables(DevExpress.XtraTreeList.TreeList curTreeList, string queryType) {
            TreeListNode curFocusedNode = curTreeList.FocusedNode;
            if (curFocusedNode == null)
                return;
            TreeListNode nextFocusedNode = curFocusedNode.FirstNode;

            // A still-blank placeholder means nothing is loaded yet. Hiding the expand buttons
            // here keeps them hidden if the query below returns no rows.
            if (string.IsNullOrEmpty(nextFocusedNode.GetValue(0).ToString()) || nextFocusedNode.GetValue(0) == null) {
                nextFocusedNode.HasChildren = false;
                curFocusedNode.HasChildren = false;
            }

            // A blank grandchild placeholder also loses its expand button.
            if (nextFocusedNode.FirstNode != null) {
                if (string.IsNullOrEmpty(nextFocusedNode.FirstNode.GetValue(0).ToString()) || nextFocusedNode.FirstNode.GetValue(0) == null) {
                    nextFocusedNode.FirstNode.HasChildren = false;
                }

            }

            // The query runs only while the first child has no Tag, so a filled node is never
            // fetched again. An empty result leaves the placeholder untagged, so the next click
            // queries again.
            if ((curFocusedNode != null) && (curFocusedNode.Tag != null) && (nextFocusedNode != null) && (nextFocusedNode.Tag == null)) {

                FastTable ft = null;
                switch (queryType) {
                    case "TOPTREE":
                        ft = GetTopDataTable(curFocusedNode.Tag as object[]);
                        break;
                    case "BOTTOMTREE":
                        ft = GetBottomDataTable(curFocusedNode.Tag as object[]);
                        break;
                }

                if (ft != null) {
                   
                    foreach (FastRow row in ft.Rows) {
                        //Delcare some variables for nodes
                        TreeListNode nextToUseNode = null;
                        TreeListNode childNode = null;

                        //Assign values to row iteration variables
                        nodeCaption1 = row["OWNER"].ToString() + '.' + row["TABLE_NAME"].ToString();
                        nodeCaption2 = "(" + row["COLUMN_NAME"].ToString() + ") ";
                        nodeCaption3 = row["CONSTRAINT_NAME"].ToString();

                        //Add last node to TreeView
                        if (string.IsNullOrEmpty(nextFocusedNode.GetValue(0).ToString()) || nextFocusedNode.GetValue(0) == null) {
                            // The first row reuses the placeholder, then gives it its own blank
                            // placeholder so it can be expanded and clicked in turn.
                            nextFocusedNode.SetValue(0, nodeCaption1);
                            nextFocusedNode.SetValue(1, nodeCaption2);
                            nextFocusedNode.SetValue(2, nodeCaption3);
                            nextFocusedNode.Tag = new object[] { row["OWNER"].ToString(), row["TABLE_NAME"].ToString() };

                            childNode = curTreeList.AppendNode(new object[] { "" }, nextFocusedNode);
                            childNode.HasChildren = true;
                            curFocusedNode.HasChildren = true;
                            nextFocusedNode.HasChildren = true;
                            
                        } else { //Add new child node

                            // Later rows become new children of the focused node. They start with
                            // HasChildren false, so their expand button appears only after a click
                            // loads rows for them.
                            nextToUseNode = curTreeList.AppendNode(new object[] { nodeCaption1, nodeCaption2, nodeCaption3 }, curFocusedNode);
                            childNode = curTreeList.AppendNode(new object[] { "" }, nextToUseNode);
                            nextToUseNode.HasChildren = false;
                            curFocusedNode.HasChildren = true;
                            nextToUseNode.Tag = new object[] { row["OWNER"].ToString(), row["TABLE_NAME"].ToString() };
                        }

                    }
                    // Opens the node right away when the load left it with children.
                    if (curFocusedNode.HasChildren == true) {
                        curFocusedNode.Expanded = true;
                    }


                }
            }
        }

        #endregion

        #region EventHandlers
        /// <summary>
        /// Focuses the node under the cursor, which is null on empty space. GetChildTables then
        /// returns early.
        /// </summary>
        private void treeListReferenceBy_MouseClick(object sender, MouseEventArgs e) {
            TreeListHitInfo hitInfo = this.treeListReferenceBy.CalcHitInfo(new Point(e.X, e.Y));
            this.treeListReferenceBy.FocusedNode = hitInfo.Node;

            GetChildTables(treeListReferenceBy, "TOPTREE");

        }

        private void treeListParentTables_MouseClick(object sender, MouseEventArgs e) {
            TreeListHitInfo hitInfo = this.treeListParentTables.CalcHitInfo(new Point(e.X, e.Y));
            this.treeListParentTables.FocusedNode = hitInfo.Node;

            GetChildTables(treeListParentTables, "BOTTOMTREE");
        }

        /// <summary>
        /// Collapses a node whose first child is still a blank placeholder, so expanding never
        /// shows an empty row. Children appear only through a click.
        /// </summary>
        private void treeListReferenceBy_AfterExpand(object sender, NodeEventArgs e) {
            TreeListNode childNode = e.Node.FirstNode;

            if (childNode != null) {
                if (string.IsNullOrEmpty(childNode.GetValue(0).ToString()) || childNode.GetValue(0) == null) {
                    e.Node.Expanded = false;
                }
            }
        }

        private void treeListParentTables_AfterExpand(object sender, NodeEventArgs e) {
            TreeListNode childNode = e.Node.FirstNode;

            if (childNode != null) {
                if (string.IsNullOrEmpty(childNode.GetValue(0).ToString()) || childNode.GetValue(0) == null) {
                    e.Node.Expanded = false;
                }
            }
        }

        #endregion
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Clearing Trl detaches TrlUpdated from the trl, so a disposed control is not rebuilt
            // by later updates.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            Trl = null;
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableReferenceViewControl));
            this.treeListParentTables = new Quest.Toad.TreeList.ToadTreeList();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.treeListReferenceBy = new Quest.Toad.TreeList.ToadTreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            ((System.ComponentModel.ISupportInitialize)(this.treeListParentTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListReferenceBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListParentTables
            // 
            this.treeListParentTables.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn2,
            this.treeListColumn5,
            this.treeListColumn6});
            resources.ApplyResources(this.treeListParentTables, "treeListParentTables");
            this.helpTopicProvider.SetHelpFile(this.treeListParentTables, "");
            this.helpTopicProvider.SetHelpTopic(this.treeListParentTables, "");
            this.treeListParentTables.LayoutXml = null;
            this.treeListParentTables.Name = "treeListParentTables";
            this.treeListParentTables.OptionsBehavior.Editable = false;
            this.treeListParentTables.OptionsView.ShowHorzLines = false;
            this.treeListParentTables.OptionsView.ShowIndicator = false;
            this.treeListParentTables.OptionsView.ShowVertLines = false;
            this.treeListParentTables.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeListParentTables_MouseClick);
            this.treeListParentTables.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListParentTables_AfterExpand);
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowEdit = false;
            this.treeListColumn2.OptionsColumn.ReadOnly = true;
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.OptionsColumn.AllowEdit = false;
            this.treeListColumn5.OptionsColumn.ReadOnly = true;
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            this.treeListColumn6.OptionsColumn.ReadOnly = true;
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.treeListParentTables;
            resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.Toad;
            // 
            // treeListReferenceBy
            // 
            this.treeListReferenceBy.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn3,
            this.treeListColumn4});
            resources.ApplyResources(this.treeListReferenceBy, "treeListReferenceBy");
            this.helpTopicProvider.SetHelpFile(this.treeListReferenceBy, "");
            this.helpTopicProvider.SetHelpTopic(this.treeListReferenceBy, "");
            this.treeListReferenceBy.LayoutXml = null;
            this.treeListReferenceBy.Name = "treeListReferenceBy";
            this.treeListReferenceBy.OptionsView.ShowHorzLines = false;
            this.treeListReferenceBy.OptionsView.ShowIndicator = false;
            this.treeListReferenceBy.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeListReferenceBy_MouseClick);
            this.treeListReferenceBy.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListReferenceBy_AfterExpand);
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.ReadOnly = true;
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.Name = "treeListColumn3";
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.Name = "treeListColumn4";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
            // 
            // barDockControlBottom
            // 
            this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
            // 
            // barDockControlLeft
            // 
            this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
            // 
            // barDockControlRight
            // 
            this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // TableReferenceViewControl
            // 
            this.Controls.Add(this.treeListReferenceBy);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.treeListParentTables);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableReferenceViewControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.treeListParentTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListReferenceBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        /// <summary>
        /// Exposed through BarManager and set as the Manager of popupMenu1. Its four dock controls
        /// are added to this control in InitializeComponent.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;

    }
}
