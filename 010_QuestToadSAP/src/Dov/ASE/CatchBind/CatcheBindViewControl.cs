/*
 * Shows the object bindings of one ASE data cache and lets the user add or remove them. A combo
 * picks databases, tables or indexes, and the grid lists the matching bindings. Setting Trl,
 * directly or through CreateControl, hooks the trl's Updated event and reruns DataUpdated.
 * DataUpdated builds list queries from the GlobalSql templates, runs them through FillData on the
 * main connection, and binds the merged DataTable to the grid. The combo position (0, 1 or 2) also
 * picks the binding type passed to NewCacheBindingForm and the sp_unbindcache form used by Unbind.
 */
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sybase.Data.AseClient;
using Quest.Toad.Exceptions;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Dov.ASE.CatchBind
{
    public partial class CatcheBindViewControl : Quest.Toad.Controls.BaseUserControl, Quest.Toad.ActionManagement.ISimpleExtensible
    {
        /// <summary>
        /// Backing field for Trl; the setter uses it to unhook the previous trl's Updated handler
        /// before replacing it.
        /// </summary>
        private Quest.Toad.Trl.ITrl m_trl;

        public CatcheBindViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reloads the grid for the current combo choice, then enables or disables controls from
        /// the cache type. It is the Updated handler and is also called directly after bind, unbind
        /// and combo changes, so sender and args are ignored.
        /// </summary>
        void DataUpdated(object sender, EventArgs args)
        {
            Quest.Toad.Trl.ShowTrl showTrl = (Quest.Toad.Trl.ShowTrl)Trl;
            StringBuilder _sqlScriptBuilder = new StringBuilder();
            // Step1. prepare data
            DataTable dt = new DataTable();

            // The database list is fetched on every call, even in database mode, which does not
            // use it.
            Quest.Toad.SAP.Trl.ASE.Database.DatabaseListTrl dbListTrl = new Quest.Toad.SAP.Trl.ASE.Database.DatabaseListTrl(Trl.Connection);
            Quest.Toad.Trl.TrlCollection dbCollection = dbListTrl.GetTrls();
            int totalDbCount = dbCollection.Count;
            // The Trl setter runs this before Load has filled the combo. At that point
            // SelectedIndex is -1, so no query runs and the grid is left as it was.
            if (dbCombo.SelectedIndex != -1)
            {
                int currentDbCount = 0;
                int loadDbCount = 0;
                bool isFirst = false;
                // Database mode runs one query formatted with only showTrl.Tag. Table and index
                // modes run one query per database with the quoted database name as {0} and the
                // Tag as {1}.
                if (dbCombo.SelectedIndex == 0)// Data Base
                {
                    _sqlScriptBuilder.AppendFormat(Quest.Toad.SAP.SQL.GlobalSql.SqlCacheBindListDatabases.Version(showTrl.Connection).Sql, showTrl.Tag);
                }
                else
                {
                    foreach (Trl.ASE.Database.DatabaseTrl currentDB in dbCollection)
                    {
                        currentDbCount++;
                        loadDbCount++;
                        // The name is quoted here for use inside the SQL template; offline
                        // databases still pass through this step but add no query.
                        string quoteDbName = Quest.Toad.SAP.Util.QuotedUtil.Quote(currentDB.Connection, currentDB.Name, true);

                        if (!currentDB.Offline && !currentDB.Load)// just database is "ONLINE" and not " LOAD TRANSACTION " can retrieve data,or execute sql will error
                        {
                            if (dbCombo.SelectedIndex == 1)//table
                            {
                                _sqlScriptBuilder.AppendFormat(Quest.Toad.SAP.SQL.GlobalSql.SqlCacheBindListTables.Version(showTrl.Connection).Sql, quoteDbName, showTrl.Tag);

                            }
                            else if (dbCombo.SelectedIndex == 2)//index
                            {
                                _sqlScriptBuilder.AppendFormat(Quest.Toad.SAP.SQL.GlobalSql.SqlCacheBindListIndexes.Version(showTrl.Connection).Sql, quoteDbName, showTrl.Tag);

                            }
                            // UNION ALL
                            if ((currentDbCount < totalDbCount) && (loadDbCount < 1))
                            {
                                _sqlScriptBuilder.AppendLine(" UNION ALL ");
                            }
                        }
                        // loadDbCount is raised on every loop pass, so this block runs for each
                        // database that produced a query. Each database's query is executed on its own, merged into dt,
                        // and the builder is reset before the next one.
                        if (loadDbCount >= 1 && _sqlScriptBuilder.Length > 0)
                        {
                            // With three databases where the second is offline, the first and
                            // third each run here and merge into dt, and the second adds nothing.
                            DataTable resultDataTableTemp = FillData(showTrl, _sqlScriptBuilder.ToString());
                            if (resultDataTableTemp.Rows.Count > 0)
                            {
                                dt.Merge(resultDataTableTemp);
                            }
                            loadDbCount = 0;
                            // Marks that at least one per-database query ran, so the final branch
                            // keeps dt instead of clearing it.
                            isFirst = true;
                            _sqlScriptBuilder = new StringBuilder();
                        }
                    }
                }
                // explain the last UNION ALL
                if (!string.IsNullOrEmpty(_sqlScriptBuilder.ToString()))
                {
                    // Only database mode reaches this with text, because the per-database loop
                    // empties the builder after each query it runs.
                    dt.Merge(FillData(showTrl, _sqlScriptBuilder.ToString()));
                    mainGrid.DataSource = dt;
                }
                else
                {
                    // If every database was offline or loading, no query ran and the grid is bound
                    // to an empty table.
                    if (!isFirst)
                    {
                        dt.Clear();
                    }
                    mainGrid.DataSource = dt;
                }
            }

            // The cache type decides the controls. Type 36 forces table mode and locks the combo,
            // 196640 disables the combo and grid panel, and any other type enables both.
            if (((Trl as Trl.SybaseShowTrl).InternalTrl as Quest.Toad.SAP.Trl.ASE.Cache.CacheTrl).AseCacheDate.Type == 36)
            {
                dbCombo.Enabled = false;
                panelControl1.Enabled = true;
                // If the index was not already 1, the change handler runs DataUpdated again, this
                // time for tables.
                dbCombo.SelectedIndex = 1;
            }
            else if (((Trl as Trl.SybaseShowTrl).InternalTrl as Quest.Toad.SAP.Trl.ASE.Cache.CacheTrl).AseCacheDate.Type == 196640)
            {
                DisableUI();
            }
            else
            {
                dbCombo.Enabled = true;
                panelControl1.Enabled = true;
            }
        }

        /// <summary>
        /// Runs one SQL batch on the main connection of FormConnection and loads every result row
        /// into a new DataTable.
        /// </summary>
        private DataTable FillData(Quest.Toad.Trl.ITrl trl, string _sql)
        {
            DataTable dtTemp = new DataTable();
            // The connection comes from FormConnection, not from the trl argument.
            System.Data.IDbConnection sqlconn = FormConnection.Db(ConnectionType.MainConnection);
            try
            {
                System.Data.IDbCommand cmd = sqlconn.CreateCommand();
                cmd.CommandText = _sql;
                IDataReader reader = cmd.ExecuteReader();
                dtTemp.Load(reader);
            }
            catch (AseException exp)
            {
                // An AseException with error 10351 is swallowed, and the table is returned with
                // whatever was loaded before the error. Any other error disables the UI and is
                // rethrown as an InformationException with the same message.
                if (exp.Errors.Count == 0 || exp.Errors[0].MessageNumber != 10351)
                {
                    DisableUI();
                    throw new InformationException(exp.Message);
                }
            }
            catch (System.Exception exp)
            {
                DisableUI();
                throw new InformationException(exp.Message);
            }
            return dtTemp;
        }

        /// <summary>
        /// Disables the combo and the whole grid panel, including the Bind and Unbind buttons
        /// inside it.
        /// </summary>
        private void DisableUI()
        {
            dbCombo.Enabled = false;
            panelControl1.Enabled = false;
        }

        #region UI Update Methods

        /// <summary>
        /// The trl being shown; DataUpdated, the bind form and FormConnection all read their
        /// connection and Tag through it.
        /// </summary>
        public Quest.Toad.Trl.ITrl Trl
        {
            get
            {
                return m_trl;
            }
            set
            {
                // The old trl is unhooked before replacing it, so a trl that is no longer shown
                // cannot refresh this control.
                Quest.Toad.Trl.ITrlUpdate trlUpdate = m_trl as Quest.Toad.Trl.ITrlUpdate;
                if (trlUpdate != null)
                {
                    trlUpdate.Updated -= DataUpdated;
                }
                m_trl = value;
                // The grid is loaded once before subscribing, so the first refresh does not depend
                // on an Updated event.
                DataUpdated(m_trl, null);
                trlUpdate = m_trl as Quest.Toad.Trl.ITrlUpdate;
                if (trlUpdate != null)
                {
                    trlUpdate.Updated += DataUpdated;
                }
                // Setup Help
                Quest.Toad.Trl.ITrlHelpTopic trlHelpTopic = m_trl as Quest.Toad.Trl.ITrlHelpTopic;
                if (trlHelpTopic != null)
                {
                    this.helpTopicProvider.SetHelpFile(this, trlHelpTopic.HelpFile);
                    this.helpTopicProvider.SetHelpTopic(this, trlHelpTopic.HelpTopic);
                }
            }
        }

        /// <summary>
        /// Used for query execution, quoting, the batch terminator and the unbind script engine.
        /// </summary>
        public Toad.Db.IConnection FormConnection
        {
            get { return Trl.Connection; }
        }
        /// <summary>
        /// Create Control With The Control Already Created If Possible
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="oldControl"></param>
        /// <returns></returns>
        public static System.Windows.Forms.Control CreateControl(Quest.Toad.Trl.ITrl trl, System.Windows.Forms.Control oldControl)
        {
            // An existing control of this type is reused, and assigning Trl moves its event hookup
            // to the new trl.
            CatcheBindViewControl ctrl = (oldControl as CatcheBindViewControl) ?? new CatcheBindViewControl();
            ctrl.Trl = trl;
            return ctrl;
        }

        #endregion

        /// <summary>
        /// The members below implement ISimpleExtensible; the only data trl exposed is the current
        /// one.
        /// </summary>
        public Quest.Toad.Trl.ITrl[] GetDataTrls()
        {
            return new Quest.Toad.Trl.ITrl[] { m_trl };
        }

        public string ModuleName
        {
            get { return "DatabaseBrowser"; }
        }

        /// <summary>
        /// Always reports zero selected items, whatever the grid selection is.
        /// </summary>
        public int GetSelCount()
        {
            return 0;
        }

        public System.Windows.Forms.Control MainControl
        {
            get { return mainGrid; }
        }

        public string InvocationPoint
        {
            get { return "SYBASE.CATCHBINDVIEW"; }
        }

        /// <summary>
        /// Fills the combo in a fixed order whose positions 0, 1 and 2 match the branches in
        /// DataUpdated, btnBind_Click and btnUnbind_Click.
        /// </summary>
        private void CatcheBindViewControl_Load(object sender, EventArgs e)
        {
            ImageComboBoxItem dataBaseItem = new ImageComboBoxItem("DataBase", "DataBase", 206);//0
            ImageComboBoxItem tableItem = new ImageComboBoxItem("Table", "Table", 111);//1
            ImageComboBoxItem indexItem = new ImageComboBoxItem("Index", "Index", 88);//2

            dbCombo.Properties.Items.Add(dataBaseItem);
            dbCombo.Properties.Items.Add(tableItem);
            dbCombo.Properties.Items.Add(indexItem);
            // Selecting index 0 raises SelectedIndexChanged, which performs the first real load of
            // database bindings.
            dbCombo.SelectedIndex = 0;
            dbCombo.Enabled = true;

            // Repeats the cache-type check from DataUpdated, because the lines above re-enabled
            // the combo.
            if (((Trl as Trl.SybaseShowTrl).InternalTrl as Quest.Toad.SAP.Trl.ASE.Cache.CacheTrl).AseCacheDate.Type == 36)
            {
                dbCombo.Enabled = false;
                panelControl1.Enabled = true;
                dbCombo.SelectedIndex = 1;
            }
            else if (((Trl as Trl.SybaseShowTrl).InternalTrl as Quest.Toad.SAP.Trl.ASE.Cache.CacheTrl).AseCacheDate.Type == 196640)
            {
                DisableUI();
            }
            else
            {
                dbCombo.Enabled = true;
                panelControl1.Enabled = true;
            }
        }

        /// <summary>
        /// Enables the Unbind and Properties buttons once a row with a value has focus; nothing
        /// here disables them again.
        /// </summary>
        private void GridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (mainGrid.GridView.FocusedValue != null)
            {
                btnUnbind.Enabled = true;
                btnProperty.Enabled = true;
            }
        }

        private void btnBind_Click(object sender, EventArgs e)
        {
            // Database is the default, so an unselected combo (-1) still opens the form in
            // database mode.
            CacheBindingObjectType bindType = CacheBindingObjectType.Database;
            if (dbCombo.SelectedIndex == 0)
            {
                bindType = CacheBindingObjectType.Database;
            }
            else if (dbCombo.SelectedIndex == 1)
            {
                bindType = CacheBindingObjectType.Table;
            }
            else if (dbCombo.SelectedIndex == 2)
            {
                bindType = CacheBindingObjectType.Index;
            }

            Quest.Toad.Trl.ShowTrl showTrl = (Quest.Toad.Trl.ShowTrl)Trl;
            // The form receives the trl, its Tag as a string and this control's connection, and
            // the grid reloads only when it closes with OK.
            NewCacheBindingForm newForm = new NewCacheBindingForm(bindType, m_trl, showTrl.Tag.ToString(), this.FormConnection);
            if (newForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                DataUpdated(null, null);
            }
        }

        private void btnUnbind_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("Are you sure to Unbind?", "Infomation", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            // check to unbind
            DataTable dataSourceCB = mainGrid.DataSource as DataTable;
            // The selected row handles are resolved to their data rows through the grid view.
            int[] rows = mainGrid.GridView.GetSelectedRows();
            // With no selected rows, nothing is run and the grid is not reloaded.
            if (rows.Length > 0)
            {
                StringBuilder sqlBuilder = new StringBuilder();
                if (dbCombo.SelectedIndex == 0)
                {
                    foreach (int rowHandle in rows)
                    {
                        DataRow row = mainGrid.GridView.GetDataRow(rowHandle);
                        // A database binding is removed from master, and the batch terminator ends
                        // the use statement's batch before the EXEC.
                        sqlBuilder.AppendLine(string.Format("use master "));
                        sqlBuilder.AppendLine(FormConnection.BatchTerminator).AppendLine();
                        // Each value is put in a single-quoted literal with embedded quotes
                        // doubled, so a name like O'Neil becomes 'O''Neil'.
                        sqlBuilder.AppendLine(string.Format("EXEC sp_unbindcache '{0}'", row["Name"].ToString().Replace("'", "''")));
                    }
                }
                else if (dbCombo.SelectedIndex == 1)
                {
                    foreach (int rowHandle in rows)
                    {
                        DataRow row = mainGrid.GridView.GetDataRow(rowHandle);
                        sqlBuilder.AppendLine(string.Format("use {0}", Quest.Toad.SAP.Util.QuotedUtil.Quote(FormConnection, row["Database"].ToString(), true)));
                        sqlBuilder.AppendLine(FormConnection.BatchTerminator).AppendLine();
                        // A table row with Database sales, Creator dbo and Name orders produces
                        // use for the quoted sales, then EXEC sp_unbindcache 'sales',
                        // 'dbo.orders'.
                        sqlBuilder.AppendLine(string.Format("EXEC sp_unbindcache '{0}', '{1}.{2}'", row["Database"].ToString().Replace("'", "''"), row["Creator"].ToString().Replace("'", "''"), row["Name"].ToString().Replace("'", "''")));
                    }
                }
                else if (dbCombo.SelectedIndex == 2)
                {
                    foreach (int rowHandle in rows)
                    {
                        DataRow row = mainGrid.GridView.GetDataRow(rowHandle);
                        sqlBuilder.AppendLine(string.Format("use {0}", Quest.Toad.SAP.Util.QuotedUtil.Quote(FormConnection, row["Database"].ToString(), true)));
                        sqlBuilder.AppendLine(FormConnection.BatchTerminator).AppendLine();
                        // Index rows add the index name as a third argument and take the table
                        // from the Table column.
                        sqlBuilder.AppendLine(string.Format("EXEC sp_unbindcache '{0}', '{1}.{2}', '{3}'", row["Database"].ToString().Replace("'", "''"), row["Creator"].ToString().Replace("'", "''"), row["Table"].ToString().Replace("'", "''"), row["Name"].ToString().Replace("'", "''")));
                    }
                }
                if (!string.IsNullOrEmpty(sqlBuilder.ToString()))
                {
                    Quest.Toad.Db.ScriptEngine engine = new Quest.Toad.Db.ScriptEngine((Toad.Db.Connection)FormConnection);
                    // All selected rows go out as one script, and each row adds its own use and
                    // EXEC batches.
                    List<CommandResult> results = engine.ExecuteScript(sqlBuilder.ToString());
                    foreach (var result in results)
                    {
                        if (result.Exception!=null)
                        {
                            // The first failed command is rethrown, so later results are not
                            // checked and the refresh below is skipped.
                            throw result.Exception;
                        }
                    }
                }
                // The grid is reloaded after a successful unbind so removed bindings disappear.
                DataUpdated(null, null);
            }
        }

        private void dbCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each combo change reloads the grid for the new object type, including changes made
            // in code by Load and DataUpdated.
            DataUpdated(null, null);
        }
    }
}
