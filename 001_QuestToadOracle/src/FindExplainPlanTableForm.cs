/*
 * Shows a modal dialog that lists database tables whose first three columns match a plan-table
 * layout, and returns the one the user picks. On Load a worker thread runs the query that
 * populateTableList gets from CommonSql.ListExplainTables, gathers owner.table names into list and
 * records the outcome in result. The worker then posts addTableToList and the button update to the
 * UI thread. Until that post runs, the list shows a wait message and ACCEPT stays disabled. Cancel
 * aborts the worker, and the worker's finally block, the cancel handler and FormClosing coordinate
 * through locker.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using Quest.Toad.ConnectionManager;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using static Quest.Toad.Db.CommonSql;
using Quest.Toad.Gui;
using Quest.Toad.Plugin;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle
{
    public class FindExplainPlanTableForm : BaseDialogForm
    {
        OracleConnectMediator mediator;
        SimpleButtonCollection buttons;
        /// <summary>
        /// Worker started on Load; the cancel handler reads it under locker to decide whether to
        /// abort it.
        /// </summary>
        Thread thread = null;
        private System.ComponentModel.IContainer components = null;
        private ButtonPanelControl buttonPanelControl1;
        private DevExpress.XtraEditors.ListBoxControl bcExplainTableList;
        /// <summary>
        /// Both delegates exist to carry addTableToList and enabledButtons through BeginInvoke,
        /// whose object[] arguments must match them in count and order.
        /// </summary>
        private delegate void Del(DevExpress.XtraEditors.ListBoxControl control, List<string> schemas);
        private delegate void EnableButtons(SimpleButtonCollection buttons, bool enable);
        /// <summary>
        /// Outcome of the last query run; addTableToList chooses which rows to show from it.
        /// </summary>
        private enum ThreadResult { OK, Error, Abort };
        private object locker = new object();
        /// <summary>
        /// Static so the static addTableToList can read it; the worker sets it before its finally
        /// block posts the update.
        /// </summary>
        private static ThreadResult result = ThreadResult.OK;
        /// <summary>
        /// Filled on the worker and passed by reference to the UI thread; on failure it holds any
        /// names already read followed by one ERROR line.
        /// </summary>
        private List<string> list = new List<string>();
        private static bool formClosed = false;

        /// <summary>
        /// Each EXISTS pins one column by position: 1 STATEMENT_ID VARCHAR2, 2 PLAN_ID NUMBER, 3
        /// TIMESTAMP DATE. A table with these columns in another order is not listed; rows come
        /// back as owner.table_name sorted by owner, then name.
        /// </summary>
        private static string statement10g = @"SELECT t.owner || '.' || t.table_name
                FROM   sys.ALL_ALL_TABLES t
                WHERE  EXISTS (SELECT 1
                               FROM   sys.ALL_TAB_COLUMNS tc
                               WHERE  tc.column_id = 1
                               AND    tc.column_name = 'STATEMENT_ID'
                               AND    tc.data_type = 'VARCHAR2'
                               AND    tc.OWNER = t.owner
                               AND    tc.table_name = t.table_name)
                AND    EXISTS (SELECT 1
                               FROM   sys.ALL_TAB_COLUMNS tc
                               WHERE  tc.column_id = 2
                               AND    tc.column_name = 'PLAN_ID'
                               AND    tc.data_type = 'NUMBER'
                               AND    tc.OWNER = t.owner
                               AND    tc.table_name = t.table_name)
                AND    EXISTS (SELECT 1
                               FROM   sys.ALL_TAB_COLUMNS tc
                               WHERE  tc.column_id = 3
                               AND    tc.column_name = 'TIMESTAMP'
                               AND    tc.data_type = 'DATE'
                               AND    tc.OWNER = t.owner
                               AND    tc.table_name = t.table_name)
                order by t.owner, t.table_name";

        /// <summary>
        /// Same shape as statement10g, but positions 1 to 3 must be STATEMENT_ID VARCHAR2,
        /// TIMESTAMP DATE and REMARKS VARCHAR2.
        /// </summary>
        private static string statement9i = @"SELECT t.owner || '.' || t.table_name
                FROM   sys.ALL_ALL_TABLES t
                WHERE  EXISTS (SELECT 1
                               FROM   sys.ALL_TAB_COLUMNS tc
                               WHERE  tc.column_id = 1
                               AND    tc.column_name = 'STATEMENT_ID'
                               AND    tc.data_type = 'VARCHAR2'
                               AND    tc.OWNER = t.owner
                               AND    tc.table_name = t.table_name)
                AND    EXISTS (SELECT 1
                               FROM   sys.ALL_TAB_COLUMNS tc
                               WHERE  tc.column_id = 2
                               AND    tc.column_name = 'TIMESTAMP'
                               AND    tc.data_type = 'DATE'
                               AND    tc.OWNER = t.owner
                               AND    tc.table_name = t.table_name)
                AND    EXISTS (SELECT 1
                               FROM   sys.ALL_TAB_COLUMNS tc
                               WHERE  tc.column_id = 3
                               AND    tc.column_name = 'REMARKS'
                               AND    tc.data_type = 'VARCHAR2'
                               AND    tc.OWNER = t.owner
                               AND    tc.table_name = t.table_name)
                order by t.owner, t.table_name";

        public FindExplainPlanTableForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Captures the button collection that the worker later passes to enabledButtons, and shows
        /// a two-line wait message in a disabled list until the result arrives.
        /// </summary>
        public FindExplainPlanTableForm(OracleConnectMediator connectMediator) : this()
        {
            mediator = connectMediator;

            buttons = buttonPanelControl1.Buttons;

            bcExplainTableList.Items.Clear();
            bcExplainTableList.Items.Add(Global.GetString("Wait."));
            bcExplainTableList.Items.Add(Global.GetString("Retrieving Explain Plan Tables ..."));
            bcExplainTableList.Enabled = false;

            enabledButtons(buttons, false);
        }

        /// <summary>
        /// Registers both statements with ListExplainTables under the version keys 8.1 and 10.0;
        /// populateTableList then asks that Sql object for the text to run on the open connection.
        /// </summary>
        public static void Init()
        {
            CommonSql.ListExplainTables.Add(statement9i, "Oracle", "8.1");
            CommonSql.ListExplainTables.Add(statement10g, "Oracle", "10.0");
        }

        private void FindExplainPlanTableForm_Load(object sender, System.EventArgs e)
        {
            // Reset because the flag is static and can still be true after an earlier dialog was
            // closed by the user.
            formClosed = false;
            startPopulateTables();
        }

        private void startPopulateTables()
        {
            // The thread is stored so the cancel handler can abort it; Load does not wait, so the
            // dialog appears at once.
            thread = Plugin.Plugin.CreateThread(new ThreadStart(populateTableList));
            thread.Start();
        }

        /// <summary>
        /// Matches buttons by Tag text ACCEPT, ignoring case, so only the accept button changes
        /// state.
        /// </summary>
        private static void enabledButtons(SimpleButtonCollection buttons, bool enable)
        {
            foreach (DevExpress.XtraEditors.SimpleButton b in buttons)
            {
                if (b.Tag.ToString().Equals("ACCEPT", System.StringComparison.InvariantCultureIgnoreCase))
                {   b.Enabled = enable;   }
            }
	    }

        /// <summary>
        /// Returns the selected row's text, or empty when no row is selected; addTableToList always
        /// leaves SelectedIndex at -1, so this stays empty until the user clicks a row.
        /// </summary>
        public string ExplainPlanTable
        {
            get
            {
                int index = bcExplainTableList.SelectedIndex;
                if (index > -1)
                {
                    return bcExplainTableList.Items[index].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }


        private void populateTableList()
        {
            try
            {
                // Cleared so names from an earlier run are not shown twice.
                list.Clear();

                using (Connection conn = Provider.Connect(mediator))
                {
                    Sql sql = CommonSql.ListExplainTables;
                    String s = sql.String(conn, false);
                    // Runs with no parameters; each row yields one owner.table string from column
                    // 0.
                    IDataReader reader = conn.Query(s, null);
                    try
                    {
                        while (reader.Read())
                        {
                            string name = reader.GetString(0);
                            list.Add(name);
                        }
                    }
                    finally
                    {
                        // Runs even when Read or GetString throws, so the reader is closed before
                        // the using block disposes the connection.
                        reader.Close();
                        reader.Dispose();
                    }
                }
                result = ThreadResult.OK;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Reached when the cancel handler calls Thread.Abort; the runtime raises the abort
                // again after this catch, but the finally block still runs and skips the UI post.
                result = ThreadResult.Abort;
            }
            catch (Exception e)
            {
                result = ThreadResult.Error;
                // On failure the list ends with this line, and addTableToList shows it in a
                // disabled list.
                list.Add("ERROR: " + e.Message);
            }
            finally
            {
                lock (locker)
                {
                    // Skips the UI update when the search was aborted or the user closed the form.
                    // The check runs under the lock that the cancel and closing handlers also
                    // take, so BeginInvoke is not called after either handler has set its state.
                    if (!(result == ThreadResult.Abort || formClosed))
                    {
                        // BeginInvoke posts the update to the UI thread, since list controls must
                        // not be touched from the worker thread. It does not wait, as the UI
                        // thread may be waiting for this lock.
                        BeginInvoke(new Del(addTableToList), new object[] { bcExplainTableList, list });
                        BeginInvoke(new EnableButtons(enabledButtons), new object[] { buttons, true });
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. OK with rows fills and enables the list. OK with no rows shows a
        /// not-found line. Error shows list as it stands, including the ERROR line. Abort shows a
        /// cancel line. Each branch clears the list first.
        /// </summary>
        private static void addTableToList(DevExpress.XtraEditors.ListBoxControl control, List<string> schemas)
        {
            control.Items.Clear();
            switch (result)
            {
                case ThreadResult.OK:
                    {
                        if (schemas.Count > 0)
                        {
                            control.Items.AddRange(schemas.ToArray());
                            control.Enabled = true;
                        }
                        else
                        {
                            control.Items.Add(Global.GetString("Explain plan tables are not found."));
                            control.Enabled = false;
                        }
                        break;
                    }
                case ThreadResult.Error:
                    {
                        control.Items.AddRange(schemas.ToArray());
                        control.Enabled = false;
                        break;
                    }
                case ThreadResult.Abort:
                    {
                        control.Items.Add(Global.GetString("Explain Plan Table Retrieving was canceled by user."));
                        control.Enabled = false;
                        break;
                    }
            }
            // No row is preselected, so the dialog never returns a table the user did not click.
            control.SelectedIndex = -1;
        }

        /// <summary>
        /// Returns the chosen table, or null when the dialog is cancelled or no row is selected.
        /// For example, OK with no selection gives an empty ExplainPlanTable, so null is returned.
        /// The finally block disposes the form even if ShowDialog throws.
        /// </summary>
        internal static string GetExplainTable( OracleConnectMediator connectMediatorLocal)
        {
            FindExplainPlanTableForm form = null;
            try
            {
                form = new FindExplainPlanTableForm(connectMediatorLocal);
                DialogResult dialogResult = form.ShowDialog();

                if (dialogResult == DialogResult.OK && !string.IsNullOrEmpty(form.ExplainPlanTable))
                {
                    return form.ExplainPlanTable;
                }
            }
            finally
            {
                if (form != null)
                { 
                    form.Dispose();
                }
            }

            return null;
        }

        private void buttonPanelControl1_CancelButtonClick(object sender, System.EventArgs e)
        {
            // The thread is checked under the lock, but aborted outside it, since Abort waits for
            // the worker's finally block, which itself takes the lock.
            Thread target = null;
            lock (locker)
            {
                if (thread != null && thread.IsAlive)
                {   target = thread; }
            }
            if (target != null)
            {   target.Abort(); }
        }

        private void FindExplainPlanTableForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            lock (locker)
            {
                // Assigned rather than set to true, so a close for any reason other than
                // UserClosing stores false.
                formClosed = (e.CloseReason == CloseReason.UserClosing);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the OkCancel button panel with OK as its default result, applies the form's
        /// resources, and wires Load, FormClosing and CancelButtonClick to this form's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindExplainPlanTableForm));
            this.buttonPanelControl1 = new ButtonPanelControl();
            this.bcExplainTableList = new DevExpress.XtraEditors.ListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.bcExplainTableList)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPanelControl1
            // 
            this.buttonPanelControl1.ButtonDistance = 8;
            this.buttonPanelControl1.ButtonMargin = 4;
            this.buttonPanelControl1.ButtonOkExtendedSizeOn = false;
            this.buttonPanelControl1.ButtonType = ButtonPanelType.OkCancel;
            this.buttonPanelControl1.DefaultResult = DialogResult.OK;
            resources.ApplyResources(this.buttonPanelControl1, "buttonPanelControl1");
            this.buttonPanelControl1.DrawSeparator = true;
            this.buttonPanelControl1.Expanded = false;
            this.helpTopicProvider.SetHelpFile(this.buttonPanelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonPanelControl1, "");
            this.buttonPanelControl1.Name = "buttonPanelControl1";
            this.toolTip.SetSuperTip(this.buttonPanelControl1, null);
            this.buttonPanelControl1.CancelButtonClick += new System.EventHandler(this.buttonPanelControl1_CancelButtonClick);
            // 
            // bcExplainTableList
            // 
            this.helpTopicProvider.SetHelpFile(this.bcExplainTableList, "");
            this.helpTopicProvider.SetHelpTopic(this.bcExplainTableList, "");
            resources.ApplyResources(this.bcExplainTableList, "bcExplainTableList");
            this.bcExplainTableList.Name = "bcExplainTableList";
            // 
            // FindExplainPlanTableForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.bcExplainTableList);
            this.Controls.Add(this.buttonPanelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "FindExplainPlanTableForm";
            this.toolTip.SetSuperTip(this, null);
            this.Load += new System.EventHandler(this.FindExplainPlanTableForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.FindExplainPlanTableForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.bcExplainTableList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
