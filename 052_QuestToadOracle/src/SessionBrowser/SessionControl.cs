/*
 * Shows the open sessions of an Oracle database in a tree, grouped by the field picked in the
 * toolbar combo, and lets the user inspect and act on them. On load, LoadSessions binds the tree
 * and focuses the first session. That focus change lists the session's SQL in the grid. Focusing a
 * grid row stores its address, hash value and parsing user in fields, and SetUpExplainPlan reads
 * those fields to fill whichever tab is shown: SQL text or explain plan. Toolbar buttons
 * disconnect, kill or switch SQL tracing for each selected session, identified by its SID and
 * Serial# cells. All database work runs on one connection, taken from the global current
 * connection on the first load and kept from then on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Oracle.Proxy;
using Quest.Toad.Processing;
using Quest.Toad.TreeList;
using Quest.Toad.Util;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.SessionBrowser {
    
    
    /// <summary>
    /// Summary description for SessionBrowser.
    /// </summary>
    public sealed class SessionControl : BaseUserControl, IBackgroundTask, IHasConnection {
        /// <summary>
        /// Every query and command here runs on this connection; it stays null until the first
        /// LoadSessions call copies the global current connection into it.
        /// </summary>
        private Quest.Toad.Db.Connection formConnection;
        /// <summary>
        /// Win32 SendMessage; it is used only to switch painting of this control off and back on
        /// around the explain plan reload.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall)]
        private static extern System.IntPtr SendMessage(System.IntPtr hWnd, int Msg, System.IntPtr wParam, System.IntPtr lParam);
        /// <summary>
        /// Window message that stops a window redrawing when wParam is 0 and restores redrawing
        /// when it is 1; FALSE and TRUE below are those two wParam values.
        /// </summary>
        private const int WM_SETREDRAW = 0x0b;
        private const uint FALSE = 0;
        private const uint TRUE = 1;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private System.Windows.Forms.Panel panel1;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private Quest.Toad.Grid.ToadGridControl toadGridControl1;
        private Quest.Toad.Controls.GlobalImageListManager globalImageListManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        /// <summary>
        /// The text of this combo is passed as the grouping to the session query and also chooses
        /// the column order in SetColumnOrder; changing it reloads the tree.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem barGroupBy;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private AxQExplain3.AxExplainPlanDisplayX explainPlan;
        private Quest.Toad.Editor.EditorControl editorControl1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colProgram;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSid;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colLogicalReads;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colPhysicalReads;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colLogicalChanges;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colStatus;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colOSUser;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMachine;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSerial;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colUser;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraBars.BarButtonItem barRefresh;
        private System.Windows.Forms.Panel panel2;
        private Quest.Toad.Controls.ToadLabel toadLabel1;
        /// <summary>
        /// Multi-select is enabled in the designer, so the disconnect, kill and trace actions walk
        /// Selection rather than only the focused node.
        /// </summary>
        private Quest.Toad.TreeList.ToadTreeList sessTreeList;
        /// <summary>
        /// These three hold the values of the most recently focused SQL row; SetUpExplainPlan does
        /// nothing until both the address and the hash are non-empty.
        /// </summary>
        private string currAddress = string.Empty;
        private string currHash = string.Empty;
        private string parsingUser = string.Empty; 
        public SessionControl() {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
            // The grid view events are hooked here, after InitializeComponent has created
            // toadGridControl1.
            toadGridControl1.GridView.FocusedRowChanged +=new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
            toadGridControl1.GridView.MouseMove +=new System.Windows.Forms.MouseEventHandler(toadGridControl1_MouseMove);
        }
        private void SessionControl_Load(object sender, System.EventArgs e) {
            // Choosing the explain plan tab next raises SelectedIndexChanged, but SetUpExplainPlan
            // does nothing yet because no SQL row has been focused.
            barGroupBy.EditValue = Global.GetString("Program");
            tabControl1.SelectedIndex = 1;
            LoadSessions();
        }
        private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
            // A BackgroundProcess built over this control, which reports through the
            // IBackgroundTask members below, lives only for this handler and is disposed in the
            // finally block even when loading throws.
            BackgroundProcess process = new BackgroundProcess(this, this);
            try {
                DataRow dr = toadGridControl1.GridView.GetDataRow(e.FocusedRowHandle);
                // The editor is cleared first, so a row that is skipped below leaves an empty SQL
                // text pane.
                editorControl1.Editor.Text = string.Empty;
                if (dr != null) {
                    // A row whose third column holds this message has no statement data, so the
                    // stored address, hash and user keep their previous values and nothing is
                    // reloaded.
                    if (dr[2].ToString() != "Select on SYS.v_$sqlarea a, SYS.v_$session s, SYS.v_$sess_io i is necessary for this Tab") {
                        currAddress = dr["address"].ToString();
                        currHash = dr["hash_value"].ToString();
                        // The User column names the parsing user under which GenerateExplainPlan
                        // explains the statement when no cached plan is found.
                        parsingUser = dr["User"].ToString();
                        SetUpExplainPlan();
                    }
                }
            }
            finally {
                process.Dispose();
            }
        }
        /// <summary>
        /// Fills only the visible tab: index 0 gets the statement text fetched by address and hash,
        /// index 1 gets the explain plan. The other tab is filled when
        /// tabControl1_SelectedIndexChanged calls this again, so every tab switch fetches anew.
        /// </summary>
        private void SetUpExplainPlan() {
            if (currAddress.Length > 0 && currHash.Length > 0) {
                if (tabControl1.SelectedIndex == 0) {
                    SqlTextTrl sqlTextTrl1 = new SqlTextTrl(formConnection, currAddress, currHash);
                    editorControl1.Editor.Text = sqlTextTrl1.SqlText;
                }
                if (tabControl1.SelectedIndex == 1) {
                    LoadExplainPlan(currAddress, currHash, parsingUser); 
                }
            }
        }
        /// <summary>
        /// The parameters shadow the fields of the same names, and callers pass the stored row
        /// values. A cached plan is used when found; otherwise the statement text is fetched and
        /// explained as the parsing user.
        /// </summary>
        private void LoadExplainPlan(string currAddress, string currHash, string parsing_User) {
            // Redraw is switched off for the whole reload so the plan control and editor do not
            // repaint part way through. Every path to the end of this method must send the
            // matching TRUE message; the finally block sends it even when an exception is thrown
            // while loading.
            SendMessage(this.Handle, WM_SETREDRAW, new IntPtr(FALSE), IntPtr.Zero);
            this.SuspendLayout();
            this.editorControl1.SuspendLayout();
            try {
            explainPlan.ColumnsXML = formConnection.ExplainPlanColDefs;
            explainPlan.PlainLanguageXML = formConnection.ExplainPlanMetaData;

            // Try to retrieve cached explain plan first
            string explainXML = ((OracleToadConnection)formConnection).GetCachedExplain(formConnection, currHash, currAddress);
            // The cached text counts as a plan only when it is longer than 65 characters; anything
            // shorter, an empty string included, falls through to generating a new plan.
            if (explainXML.Length > 65) {
                // Display it if found
                explainPlan.XML = explainXML;
            } else {
                // Explain this sql if cached plan not found
                SqlTextTrl sqlTextTrl1 = new SqlTextTrl(formConnection, currAddress, currHash);
                // Generating needs the statement text, so this branch makes an extra round trip
                // through SqlTextTrl before calling GenerateExplainPlan.
                explainPlan.XML = formConnection.GenerateExplainPlan(sqlTextTrl1.SqlText, parsing_User, null);
            }

            // The control receives the preference document itself, not a file path; see
            // LoadPrefFile.
            explainPlan.UserPreferences = LoadPrefFile();
            explainPlan.Visible = true;
            // Each reload sets these three switches back to false, whatever they were set to
            // before.
            explainPlan.MSGraphic = false;
            explainPlan.Graphic = false;
            explainPlan.PlainLanguage = false;
            explainPlan.Select();
            explainPlan.HighlightNumeration(1); 
            } finally {
            this.editorControl1.ResumeLayout();
            this.ResumeLayout();
            SendMessage(this.Handle, WM_SETREDRAW, new IntPtr(TRUE), IntPtr.Zero);
            this.Invalidate(true);
            }
        }
        /// <summary>
        /// Writes a fixed default preference document to the given path, replacing any existing
        /// file; only LoadPrefFile calls it, and only when the file is absent.
        /// </summary>
        private static void SetOracleDefaultPrefs(string PrefFile) {
            /*no direct call because of encoding */
            using (System.IO.StreamWriter Writer = new System.IO.StreamWriter(PrefFile)) {
                // A StreamWriter built from a path alone writes UTF-8 without a byte order mark,
                // and the StreamReader in LoadPrefFile reads UTF-8 by default, so the two sides
                // agree.
                Writer.Write("<epuser mode=\"TR\" fontname=\"tahoma\" fontsize=\"8\" fontstyle=\"\" color=\"8388608\"><column id=\"10\" shown=\"1\"/><column id=\"26\" shown=\"1\"/><column id=\"30\" shown=\"1\"/><column id=\"40\" shown=\"0\"/><column id=\"45\" shown=\"1\"/><column id=\"50\" shown=\"0\"/><column id=\"60\" shown=\"0\"/><column id=\"70\" shown=\"1\"/><column id=\"80\" shown=\"1\"/><column id=\"90\" shown=\"1\"/><column id=\"100\" shown=\"1\"/><column id=\"110\" shown=\"2\"/><column id=\"120\" shown=\"2\"/><column id=\"130\" shown=\"1\"/><column id=\"180\" shown=\"3\"/></epuser>");
            }
        }
        /// <summary>
        /// Returns the text of OraclePlanPrefs.xml in the application data directory, creating the
        /// file with defaults first if it is missing. The local variable first holds the path and
        /// is then overwritten with the file text, so if the file still does not exist after the
        /// write, the path itself is returned.
        /// </summary>
        private string LoadPrefFile() {
            string PrefFile;
            PrefFile = Global.ApplicationDataDirectory +"\\OraclePlanPrefs.xml";
            if (!System.IO.File.Exists(PrefFile)) {
                SetOracleDefaultPrefs(PrefFile);
            }
            if (System.IO.File.Exists(PrefFile)) {
               /*no direct call because of encoding */
                using (System.IO.StreamReader Reader = new System.IO.StreamReader(PrefFile)) {
                    string tmpLine;
                    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                    // ReadLine strips line breaks, so a file spread over several lines comes back
                    // as one string with the pieces joined directly; for example, "<a>" and "</a>"
                    // on two lines give "<a></a>".
                    while ((tmpLine = Reader.ReadLine()) != null) {
                        stringBuilder.Append(tmpLine);
                    }
                    PrefFile = stringBuilder.ToString();
                }
            }
            return PrefFile;
        }
        /// <summary>
        /// Index 1 of the tree's Columns collection is colSid, so SQLPerSessionList receives the
        /// focused node's SID text, or whatever a grouping node shows in that column. The display
        /// is cleared first, so the grid, editor and plan never keep data from the previous
        /// session.
        /// </summary>
        private void sessTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
            if (e.Node != null) {
                string strParent = e.Node.GetDisplayText(1);
                CleanDisplay();
                SQLPerSessionList sessionSqlList = new SQLPerSessionList(formConnection, strParent);
                toadGridControl1.DataSource = sessionSqlList.SessionSql;
                // Once any columns exist, the code assumes there are at least three, since it
                // indexes columns 0 to 2 directly.
                if (toadGridControl1.CurrentView.Columns.Count > 0) {
                    /*These fields need hiding */
                    toadGridControl1.CurrentView.Columns[0].VisibleIndex = -1;
                    toadGridControl1.CurrentView.Columns[1].VisibleIndex = -1;
                    toadGridControl1.CurrentView.Columns[2].VisibleIndex = -1;
                }
            }
        }
        /// <summary>
        /// Resets all three result views; the grid gets an empty DataTable rather than null.
        /// </summary>
        private void CleanDisplay() {
            editorControl1.Editor.Text = string.Empty;
            toadGridControl1.DataSource = new DataTable();
            explainPlan.Clear();
        }
        private void groupBy_SelectedIndexChanged(object sender, System.EventArgs e) {
            LoadSessions();
        }
        /// <summary>
        /// Rebuilds the session tree from scratch on each call; it runs on load, on a grouping
        /// change, on refresh, and after disconnect or kill.
        /// </summary>
        private void LoadSessions() {
            if (formConnection == null) {
                // The first call fixes the connection; later changes to the global current
                // connection are not picked up here.
                formConnection = Quest.Toad.Util.Global.CurrentConnection;
            }
            this.sessTreeList.Nodes.Clear();
            OpenSessionsListTrl openSessionsListTrl1 = new OpenSessionsListTrl(formConnection,barGroupBy.EditValue.ToString());
            // The column order is set before binding, from the same grouping text that is passed
            // to the query.
            SetColumnOrder(barGroupBy.EditValue.ToString());
            try {
                try {
                    sessTreeList.DataSource = openSessionsListTrl1.OpenSessions;
                } catch (TargetInvocationException tie) {
                    OracleException oe = tie.InnerException as OracleException;
                    if (oe != null) {
                        throw oe;
                    }
                    throw;
                }
            } catch (OracleException exc) {
                // Oracle error 942 means a table or view does not exist or cannot be seen by the
                // user. Here it produces a warning naming the needed views instead of an
                // exception, and the method goes on with the cleared tree.
                if (exc.Code == 942) {
                    ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.Confirm, ConfirmationButtons.Ok, SystemIcons.Warning, System.Windows.Forms.Application.ProductName, "Access to the following views is required: V$SQLAREA, V$SESSION, V$SESS_IO");
                } else {
                    throw;
                }
            }
            this.sessTreeList.ExpandAll();
            // set focused node
            if (this.sessTreeList.Nodes.Count > 0 && this.sessTreeList.Nodes[0].HasChildren) {
                this.sessTreeList.FocusedNode = sessTreeList.Nodes[0].FirstNode;
            }
        }

        /// <summary>
        /// creating a support methods to reorder columns based on selected grouping
        /// </summary>
        /// <param name="groupBy"></param>
        private void SetColumnOrder(string groupBy) {
            // Each case puts the grouping column first at width 150 and SID second, then fills
            // positions 2 to 10 with the rest. For example, "Machine" gives colMachine, colSid,
            // colProgram, colLogicalReads, colPhysicalReads, colLogicalChanges, colStatus,
            // colUser, colOSUser, colType, colSerial. The match is on exact English text, so any
            // other value leaves the current order and widths as they are.
            switch (groupBy) {
                case "Program":
                    this.colProgram.VisibleIndex = 0;
                    this.colProgram.Width = 150;
                    this.colSid.VisibleIndex = 1;
                    this.colUser.VisibleIndex = 2;
                    this.colLogicalReads.VisibleIndex = 3;
                    this.colPhysicalReads.VisibleIndex = 4;
                    this.colLogicalChanges.VisibleIndex = 5;
                    this.colStatus.VisibleIndex = 6;
                    this.colOSUser.VisibleIndex = 7;
                    this.colMachine.VisibleIndex = 8;
                    this.colType.VisibleIndex = 9;              
                    this.colSerial.VisibleIndex = 10;                   
                    break;
                case "User":
                    this.colUser.VisibleIndex = 0;
                    this.colUser.Width = 150;
                    this.colSid.VisibleIndex = 1;
                    this.colProgram.VisibleIndex = 2;
                    this.colLogicalReads.VisibleIndex = 3;
                    this.colPhysicalReads.VisibleIndex = 4;
                    this.colLogicalChanges.VisibleIndex = 5;
                    this.colStatus.VisibleIndex = 6;
                    this.colOSUser.VisibleIndex = 7;
                    this.colMachine.VisibleIndex = 8;
                    this.colType.VisibleIndex = 9;          
                    this.colSerial.VisibleIndex = 10;
                    break;
                case "OS User":
                    this.colOSUser.VisibleIndex = 0;
                    this.colOSUser.Width = 150;
                    this.colSid.VisibleIndex = 1;
                    this.colProgram.VisibleIndex = 2;
                    this.colLogicalReads.VisibleIndex = 3;
                    this.colPhysicalReads.VisibleIndex = 4;
                    this.colLogicalChanges.VisibleIndex = 5;
                    this.colStatus.VisibleIndex = 6;
                    this.colUser.VisibleIndex = 7;
                    this.colMachine.VisibleIndex = 8;
                    this.colType.VisibleIndex = 9;          
                    this.colSerial.VisibleIndex = 10;
                    break;
                case "Machine":
                    this.colMachine.VisibleIndex = 0;
                    this.colMachine.Width = 150;
                    this.colSid.VisibleIndex = 1;
                    this.colProgram.VisibleIndex = 2;
                    this.colLogicalReads.VisibleIndex = 3;
                    this.colPhysicalReads.VisibleIndex = 4;
                    this.colLogicalChanges.VisibleIndex = 5;
                    this.colStatus.VisibleIndex = 6;
                    this.colUser.VisibleIndex = 7;
                    this.colOSUser.VisibleIndex = 8;
                    this.colType.VisibleIndex = 9; 
                    this.colSerial.VisibleIndex = 10;
                    break;
            }
        }

        /// <summary>
        /// The members from here to Cancel implement IBackgroundTask with fixed values: cancelling
        /// is allowed, Processing is always true, FinishedSteps stays 0 and TotalSteps is -1.
        /// </summary>
        public string Description {
            get {
                return Global.GetString("Generating Session Info");
            }
        }
        public bool CanCancel {
            get {
                return true;
            }
        }
        public int TotalSteps {
            get {
                return -1;
            }
        }
        public bool Processing {
            get {
                return true;
            }
        }
        public int FinishedSteps {
            get {
                return 0;
            }
        }
        /// <summary>
        /// Cancelling is forwarded to the shared connection that every query and command in this
        /// control uses.
        /// </summary>
        public void Cancel() {
            formConnection.Cancel();
        }

        /// <summary>
        /// Accepts only text that parses as a 64-bit integer under the invariant culture, allowing
        /// a leading sign and surrounding white space. For example, "131" and "-7" pass, while "",
        /// "12a" and "1,000" fail. The action handlers check SID and Serial# with it before
        /// formatting them into statements.
        /// </summary>
        private static bool IsSessionNumber(string value) {
            long number;
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
        }

        /// <summary>
        /// ALTER SYSTEM DISCONNECT SESSION '{0},{1}' IMMEDIATE
        /// </summary>
        private void DisconnectSession_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Each selected node whose SID and Serial# cells both pass gets its own statement; for
            // example, SID "131" and Serial# "2057" give ALTER SYSTEM DISCONNECT SESSION
            // '131,2057' IMMEDIATE. Nodes without such values are passed over.
            string sid, serial;
            //loop thru all the selected nodes and disconnect them
            foreach (TreeListNode node in sessTreeList.Selection) {
                sid = node.GetDisplayText("SID");
                serial = node.GetDisplayText("Serial#");
                if (serial.Length > 0 && IsSessionNumber(sid) && IsSessionNumber(serial)) {
                    //disconnect this session
                    formConnection.ExecuteWithoutTransaction(ConnectionType.IgnoreErrors,
                        string.Format("ALTER SYSTEM DISCONNECT SESSION '{0},{1}' IMMEDIATE", sid, serial));
                }
            }
            // The tree is reloaded once after the loop, which also moves focus back to the first
            // session.
            LoadSessions(); 
        }
        /// <summary>
        /// ALTER SYSTEM KILL SESSION '{0},{1}'
        /// </summary>
        private void KillSession_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Uses the same selection walk and checks as the disconnect handler, but sends the
            // KILL form of the statement, without IMMEDIATE.
            string sid, serial;
            //loop thru all the selected nodes and kill them
            foreach (TreeListNode node in sessTreeList.Selection) {
                sid = node.GetDisplayText("SID");
                serial = node.GetDisplayText("Serial#");
                if (serial.Length > 0 && IsSessionNumber(sid) && IsSessionNumber(serial)) {
                    //kill this session
                    formConnection.ExecuteWithoutTransaction(ConnectionType.IgnoreErrors,
                        string.Format("ALTER SYSTEM KILL SESSION '{0},{1}'", sid, serial));
                }
            }
            LoadSessions(); 
        }
        private void StartTrace_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            ModifyTrace(true); 
        }
        private void StopTrace_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            ModifyTrace(false); 
        }

        /// <summary>
        /// Turns SQL tracing on or off for each selected session through
        /// sys.dbms_system.set_sql_trace_in_session. When this control's connection is in Default
        /// connect mode, the user is told that SYSDBA or SYSOPER is needed and nothing is sent.
        /// Unlike disconnect and kill, this does not reload the tree afterwards.
        /// </summary>
        private void ModifyTrace(bool start) {
            IOraConnection oraconnection = formConnection.Db().ToOraConnection(false); 
            if (oraconnection.ConnectMode == OracleConnectMode.Default) {
                ConfirmationForm.Show(SystemIcons.Exclamation, Global.GetString("This action needs to be executed in SYSDBA or SYSOPER mode."));
                return;
            }
            // The flag is written as a PL/SQL boolean literal; starting a trace for SID 131 and
            // Serial# 2057 gives begin sys.dbms_system.set_sql_trace_in_session(131,2057, TRUE);
            // end;
            string trace = start ? "TRUE": "FALSE";
            string sid, serial;
            foreach (TreeListNode node in sessTreeList.Selection) {
                sid = node.GetDisplayText("SID");
                serial = node.GetDisplayText("Serial#");
                if (serial.Length > 0 && IsSessionNumber(sid) && IsSessionNumber(serial)) {
                    formConnection.ExecuteWithoutTransaction(ConnectionType.IgnoreErrors,
                        "begin sys.dbms_system.set_sql_trace_in_session(" + sid + "," + serial + ", " + trace + "); end;");
                }
            }
        }
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Switching tabs fills the newly shown tab from the stored row values.
            SetUpExplainPlan();
        }

        private void barGroupBy_EditValueChanged(object sender, EventArgs e) {
            LoadSessions();
        }

        private void barRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            LoadSessions();
        }

        /// <summary>
        /// Sets the tooltip of the grid column header under the pointer on every mouse move. The
        /// switch uses ColumnHandle, the column's position in the auto-populated result, so the
        /// texts assume the query returns its fields in this order. Handles 0 to 2 are the hidden
        /// columns and get no tooltip.
        /// </summary>
        public void toadGridControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo)((DevExpress.XtraGrid.Views.Base.BaseView)this.toadGridControl1.GridView).CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if (hi.InColumn) {
                DevExpress.XtraGrid.Columns.GridColumn column = hi.Column; // your column
                switch (column.ColumnHandle) {
                    case 3:
                        column.ToolTip = "Cumulative total of memory blocks read for this statement";
                        break;
                    case 4:
                        column.ToolTip = "Memory blocks read per execution";
                        break;
                    case 5:
                        column.ToolTip = "Cumulative total of disk blocks read for this statement";
                        break;
                    case 6:
                        column.ToolTip = "Disk blocks read per execution";
                        break;
                    case 7:
                        column.ToolTip = "Cumulative total of rows processed by this statement";
                        break;  
                    case 8:
                        column.ToolTip = "Rows processed per execution";
                        break;
                    case 9:
                        column.ToolTip = "How many times the statement has been executed";
                        break;
                    case 10:
                        column.ToolTip = "Number of sorts";
                        break;
                    case 11:
                        column.ToolTip = "How many times Oracle has had to re-parse the statement";
                        break;
                    case 12:
                        column.ToolTip = "SQL statement parsed with this user name";
                        break;
                }
            }

        }

        private void toadGridControl1_MouseHover(object sender, System.EventArgs e) {


        }

        /// <summary>
        /// Gives tree tooltips by matching the caption of the column under the pointer against
        /// fixed English captions. A tooltip appears only when both a node and a column are hit,
        /// and a caption matching no case leaves e.Info unset, so no tooltip is shown.
        /// </summary>
        private void toolTip_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e) {
            TreeListHitInfo hit = sessTreeList.CalcHitInfo(e.ControlMousePosition);
            if (hit.Node != null && hit.Column != null) {
                TreeListColumn column = hit.Column;
                switch (column.Caption) {
                    case "Program":
                        e.Info = new ToolTipControlInfo(hit.Node, "Program name owning the session");
                        break;
                    case "SID":
                        e.Info = new ToolTipControlInfo(hit.Node, "Unique session identifier");
                        break;
                    case "User":
                        e.Info = new ToolTipControlInfo(hit.Node, "Logged on user name");
                        break;
                    case "Logical Reads":
                        e.Info = new ToolTipControlInfo(hit.Node, "Data read from buffer cache");
                        break;
                    case "Physical Reads":
                        e.Info = new ToolTipControlInfo(hit.Node, "Data read from disk");
                        break;
                    case "Logical Changes":
                        e.Info = new ToolTipControlInfo(hit.Node, "Block and consistant changes");
                        break;
                    case "Status":
                        e.Info = new ToolTipControlInfo(hit.Node, "Status of open session");
                        break;
                    case "OS User":
                        e.Info = new ToolTipControlInfo(hit.Node, "Operation system user name");
                        break;
                    case "Machine":
                        e.Info = new ToolTipControlInfo(hit.Node, "Machine name");
                        break;
                    case "Type":
                        e.Info = new ToolTipControlInfo(hit.Node, "Type of logon");
                        break;
                    case "Serial#":
                        e.Info = new ToolTipControlInfo(hit.Node, "Serial# of the session ");
                        break;
                }
            }
        }
        /// <summary>
        /// Gives other components the same connection this control uses; it is null until
        /// LoadSessions has run once.
        /// </summary>
        Quest.Toad.Db.IConnection IHasConnection.Connection {
            get {
                return this.formConnection;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The component container owns designer-created parts such as globalImageListManager1,
            // so it is disposed only on an explicit Dispose, before the base class cleans up.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SessionControl));
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barGroupBy = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.toadGridControl1 = new Quest.Toad.Grid.ToadGridControl();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            this.panel1 = new System.Windows.Forms.Panel();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.editorControl1 = new Quest.Toad.Editor.EditorControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.explainPlan = new AxQExplain3.AxExplainPlanDisplayX();
            this.globalImageListManager1 = new Quest.Toad.Controls.GlobalImageListManager(this.components);
            this.sessTreeList = new Quest.Toad.TreeList.ToadTreeList();
            this.colProgram = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colSid = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colLogicalReads = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colPhysicalReads = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colLogicalChanges = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colOSUser = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMachine = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colSerial = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colUser = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toadLabel1 = new Quest.Toad.Controls.ToadLabel();
            this.collapsibleSplitter2 = new NJFLib.Controls.CollapsibleSplitter();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.explainPlan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sessTreeList)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTip_GetActiveObjectInfo);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.globalImageListManager1.SetGlobalImageList(this.barManager1, ((System.Collections.Specialized.StringCollection)(resources.GetObject("barManager1.GlobalImageList"))));
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem2,
            this.barButtonItem3,
            this.barButtonItem4,
            this.barGroupBy,
            this.barStaticItem1,
            this.barRefresh});
            this.barManager1.MaxItemId = 12;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.repositoryItemComboBox2});
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 1";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barGroupBy, "", false, true, true, 112),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barRefresh)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // barStaticItem1
            // 
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 10;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barGroupBy
            // 
            resources.ApplyResources(this.barGroupBy, "barGroupBy");
            this.barGroupBy.Edit = this.repositoryItemComboBox2;
            this.barGroupBy.EditValue = "Program";
            this.barGroupBy.Id = 9;
            this.barGroupBy.Name = "barGroupBy";
            this.barGroupBy.EditValueChanged += new System.EventHandler(this.barGroupBy_EditValueChanged);
            // 
            // repositoryItemComboBox2
            // 
            resources.ApplyResources(this.repositoryItemComboBox2, "repositoryItemComboBox2");
            this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox2.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBox2.Items"),
            resources.GetString("repositoryItemComboBox2.Items1"),
            resources.GetString("repositoryItemComboBox2.Items2"),
            resources.GetString("repositoryItemComboBox2.Items3")});
            this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            this.repositoryItemComboBox2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 5;
            this.barButtonItem1.ImageIndex = 152;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DisconnectSession_ItemClick);
            // 
            // barButtonItem3
            // 
            resources.ApplyResources(this.barButtonItem3, "barButtonItem3");
            this.barButtonItem3.Id = 7;
            this.barButtonItem3.ImageIndex = 19;
            this.barButtonItem3.Name = "barButtonItem3";
            this.barButtonItem3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.StartTrace_ItemClick);
            // 
            // barButtonItem4
            // 
            resources.ApplyResources(this.barButtonItem4, "barButtonItem4");
            this.barButtonItem4.Id = 8;
            this.barButtonItem4.ImageIndex = 20;
            this.barButtonItem4.Name = "barButtonItem4";
            this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.StopTrace_ItemClick);
            // 
            // barRefresh
            // 
            resources.ApplyResources(this.barRefresh, "barRefresh");
            this.barRefresh.Id = 0x0b;
            this.barRefresh.ImageIndex = 12;
            this.barRefresh.Name = "barRefresh";
            this.barRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barRefresh_ItemClick);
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
            // barButtonItem2
            // 
            resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
            this.barButtonItem2.Id = 6;
            this.barButtonItem2.ImageIndex = 16;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.KillSession_ItemClick);
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.DropDownRows = 4;
            this.repositoryItemComboBox1.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBox1.Items"),
            resources.GetString("repositoryItemComboBox1.Items1"),
            resources.GetString("repositoryItemComboBox1.Items2"),
            resources.GetString("repositoryItemComboBox1.Items3")});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemComboBox1.ReadOnly = true;
            // 
            // toadGridControl1
            // 
            this.toadGridControl1.AllowCardView = true;
            this.toadGridControl1.AllowFilter = Quest.Toad.Grid.SettingOverride.Disabled;
            this.toadGridControl1.AllowFooter = Quest.Toad.Grid.SettingOverride.Enabled;
            this.toadGridControl1.AllowGridView = true;
            this.toadGridControl1.AllowGroup = Quest.Toad.Grid.SettingOverride.Disabled;
            this.toadGridControl1.AllowOpenAsChart = false;
            this.toadGridControl1.AllowOpenInPivotGrid = false;
            this.toadGridControl1.AllowOpenInReportDesigner = false;
            this.toadGridControl1.AllowOpenInTableBrowser = true;
            this.toadGridControl1.AllowSaveToXSD = true;
            this.toadGridControl1.AllowSort = Quest.Toad.Grid.SettingOverride.Disabled;
            this.toadGridControl1.AutoBestFit = Quest.Toad.Grid.SettingOverride.Disabled;
            this.toadGridControl1.AutoPopulateColumns = true;
            this.toadGridControl1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.toadGridControl1.ColumnAutoWidth = true;
            this.toadGridControl1.Connection = null;
            this.toadGridControl1.DataSource = null;
            this.toadGridControl1.DisposeOldSource = true;
            resources.ApplyResources(this.toadGridControl1, "toadGridControl1");
            this.toadGridControl1.Editable = false;
            this.toadGridControl1.ForceReadAll = false;
            this.toadGridControl1.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.toadGridControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.toadGridControl1, "");
            this.toadGridControl1.Name = "toadGridControl1";
            this.barManager1.SetPopupContextMenu(this.toadGridControl1, this.popupMenu1);
            this.toadGridControl1.ShowContextMenu = true;
            this.toadGridControl1.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Enabled;
            this.toadGridControl1.ShowNavigatorPanelEditButtons = false;
            this.toadGridControl1.UseEmbeddedNavigator = false;
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toadGridControl1);
            this.panel1.Controls.Add(this.collapsibleSplitter1);
            this.panel1.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.tabControl1;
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
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.helpTopicProvider.SetHelpFile(this.tabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.tabControl1, "");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.editorControl1);
            this.helpTopicProvider.SetHelpFile(this.tabPage1, "");
            this.helpTopicProvider.SetHelpTopic(this.tabPage1, "");
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // editorControl1
            // 
            this.editorControl1.AllowBreakpoints = false;
            this.editorControl1.AllowDrop = true;
            resources.ApplyResources(this.editorControl1, "editorControl1");
            this.editorControl1.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editorControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.editorControl1, "");
            this.editorControl1.Name = "editorControl1";
            this.editorControl1.ReadOnly = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.explainPlan);
            this.helpTopicProvider.SetHelpFile(this.tabPage2, "");
            this.helpTopicProvider.SetHelpTopic(this.tabPage2, "");
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // explainPlan
            // 
            resources.ApplyResources(this.explainPlan, "explainPlan");
            this.helpTopicProvider.SetHelpFile(this.explainPlan, "");
            this.helpTopicProvider.SetHelpTopic(this.explainPlan, "");
            this.explainPlan.Name = "explainPlan";
            this.explainPlan.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("explainPlan.OcxState")));
            // 
            // sessTreeList
            // 
            this.sessTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colProgram,
            this.colSid,
            this.colLogicalReads,
            this.colPhysicalReads,
            this.colLogicalChanges,
            this.colStatus,
            this.colOSUser,
            this.colMachine,
            this.colType,
            this.colSerial,
            this.colUser});
            resources.ApplyResources(this.sessTreeList, "sessTreeList");
            this.helpTopicProvider.SetHelpFile(this.sessTreeList, "");
            this.helpTopicProvider.SetHelpTopic(this.sessTreeList, "");
            this.sessTreeList.Name = "sessTreeList";
            this.sessTreeList.OptionsBehavior.Editable = false;
            this.sessTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.sessTreeList.OptionsSelection.MultiSelect = true;
            this.sessTreeList.ToolTipController = this.toolTip;
            this.sessTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.sessTreeList_FocusedNodeChanged);
            // 
            // colProgram
            // 
            resources.ApplyResources(this.colProgram, "colProgram");
            this.colProgram.Name = "colProgram";
            // 
            // colSid
            // 
            resources.ApplyResources(this.colSid, "colSid");
            this.colSid.Name = "colSid";
            // 
            // colLogicalReads
            // 
            resources.ApplyResources(this.colLogicalReads, "colLogicalReads");
            this.colLogicalReads.Name = "colLogicalReads";
            // 
            // colPhysicalReads
            // 
            resources.ApplyResources(this.colPhysicalReads, "colPhysicalReads");
            this.colPhysicalReads.Name = "colPhysicalReads";
            // 
            // colLogicalChanges
            // 
            resources.ApplyResources(this.colLogicalChanges, "colLogicalChanges");
            this.colLogicalChanges.Name = "colLogicalChanges";
            // 
            // colStatus
            // 
            resources.ApplyResources(this.colStatus, "colStatus");
            this.colStatus.Name = "colStatus";
            // 
            // colOSUser
            // 
            resources.ApplyResources(this.colOSUser, "colOSUser");
            this.colOSUser.Name = "colOSUser";
            // 
            // colMachine
            // 
            resources.ApplyResources(this.colMachine, "colMachine");
            this.colMachine.Name = "colMachine";
            // 
            // colType
            // 
            resources.ApplyResources(this.colType, "colType");
            this.colType.Name = "colType";
            // 
            // colSerial
            // 
            resources.ApplyResources(this.colSerial, "colSerial");
            this.colSerial.Name = "colSerial";
            // 
            // colUser
            // 
            resources.ApplyResources(this.colUser, "colUser");
            this.colUser.Name = "colUser";
            // 
            // toadLabel1
            // 
            resources.ApplyResources(this.toadLabel1, "toadLabel1");
            this.helpTopicProvider.SetHelpFile(this.toadLabel1, "");
            this.helpTopicProvider.SetHelpTopic(this.toadLabel1, "");
            this.toadLabel1.Name = "toadLabel1";
            // 
            // collapsibleSplitter2
            // 
            this.collapsibleSplitter2.AnimationDelay = 20;
            this.collapsibleSplitter2.AnimationStep = 20;
            this.collapsibleSplitter2.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter2.ControlToHide = this.sessTreeList;
            resources.ApplyResources(this.collapsibleSplitter2, "collapsibleSplitter2");
            this.collapsibleSplitter2.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter2, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter2, "");
            this.collapsibleSplitter2.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter2.Name = "collapsibleSplitter2";
            this.collapsibleSplitter2.TabStop = false;
            this.collapsibleSplitter2.UseAnimations = false;
            this.collapsibleSplitter2.VisualStyle = NJFLib.Controls.VisualStyles.Toad;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.toadLabel1);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            // 
            // SessionControl
            // 
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.collapsibleSplitter2);
            this.Controls.Add(this.sessTreeList);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "SessionControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SessionControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.explainPlan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sessTreeList)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
