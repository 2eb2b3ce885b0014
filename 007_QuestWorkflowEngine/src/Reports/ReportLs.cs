/*
 * Exports a workflow step's output table into a Local Storage database table. It keeps one
 * WorkflowLocalStorageSetting (database, table name, source table index, column settings) for the
 * report itself, plus a list of per-output settings that is filled when the settings dialog
 * returns several tables and is later read by CloneSettings(otherReport, outputIndex).
 * GenerateReport runs the export on a background task in this order: pick a table name, drop any
 * existing table, choose the source output, build and fill the destination table, save it, then
 * resolve its trl and show it. _reportTrl is the handle that OpenReport, RenameReport and table
 * removal work on. Cancel only sets a flag that is checked between these steps and once per copied
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.ImportExport;
using Quest.Toad.LocalStorage;
using Quest.Toad.LocalStorage.Dialogs;
using Quest.Toad.Notification;
using Quest.Toad.Plugin;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.WorkflowEngine.Reports.Settings;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine.Reports
{
    public class ReportLs : BaseReportTrl
    {
        /// <summary>
        /// Passed to every WorkflowLocalStorageSetting this report creates and to the report built
        /// by CloneReport.
        /// </summary>
        private readonly string _projectName;
        /// <summary>
        /// Static, so one lock is shared by all instances; it serializes
        /// ConnectionFacade.GetConnection calls in GetTableTrl, including calls from background
        /// export tasks.
        /// </summary>
        private static readonly object _key = new object();
        /// <summary>
        /// The setting used for generation, serialization and ReportName; its TableIndex selects
        /// the source output, and 0 means the step's selected output.
        /// </summary>
        protected WorkflowLocalStorageSetting _workflowLocalStorageSetting;
        /// <summary>
        /// Per-output settings, replaced only when the dialog returns more than one entry;
        /// ReportExist, IncludedOutputsCount, IsOutputIncluded and CloneSettings(otherReport,
        /// outputIndex) read it.
        /// </summary>
        protected List<WorkflowLocalStorageSetting> _workflowLocalStorageSettings;

        /// <summary>
        /// Trl of the created table; it stays null until GetTableTrl finds an existing table for
        /// the current database and name.
        /// </summary>
        private ITrl _reportTrl;
        private readonly ILocalStorageWrapper _localStorageWrapper;

        public override object ReportTrl => _reportTrl;

        public override int IncludedOutputsCount
        {
            get
            {
                // A report set up for a single table leaves the list empty, so it reports 0.
                return _workflowLocalStorageSettings?.Count ?? 0;
            }
        }

        public override bool ReportExist
        {
            get
            {
                
                // With per-output settings, the report exists only when every listed table exists;
                // otherwise the single setting must have a real TableIndex (not -1) and its table
                // must exist.
                if (_workflowLocalStorageSettings.Any())
                {
                    return _workflowLocalStorageSettings.All(w => _localStorageWrapper.ObjectExists("TABLE", w.DatabaseName, w.TableName));
                }

                return _workflowLocalStorageSetting.TableIndex != -1 && _localStorageWrapper.ObjectExists("TABLE", _workflowLocalStorageSetting.DatabaseName, ReportName);
            }
        }

        public override string Setting
        {
            // Only the single setting is serialized; the per-output list is not part of this
            // string.
            get { return SerializeSettings(_workflowLocalStorageSetting); }
            set
            {
                // The trl is refreshed right after loading so that a saved report can be opened or
                // removed without regenerating it.
                _workflowLocalStorageSetting = DeserializeSettings<WorkflowLocalStorageSetting>(value);
                CreateTableTrl();
            }
        }

        /// <summary>
        /// ReportName is another name for the single setting's TableName, so renaming changes the
        /// target table.
        /// </summary>
        public override string ReportName
        {
            get { return _workflowLocalStorageSetting.TableName; }
            set { _workflowLocalStorageSetting.TableName = value; }
        }

        public ReportLs(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, string projectName, Guid guid, ILocalStorageWrapper localStorageWrapper) :
            base(bgProcessFactory, step, reportType, guid)
        {
            _projectName = projectName;
            _workflowLocalStorageSetting = new WorkflowLocalStorageSetting(projectName);
            _workflowLocalStorageSettings = new List<WorkflowLocalStorageSetting>();
            _localStorageWrapper = localStorageWrapper;
        }

        /// <summary>
        /// Returns null when there is no wrapper or the table is not in Local Storage yet;
        /// otherwise it returns the column names read from the table's trl.
        /// </summary>
        protected override List<string> GetListOfColumns()
        {
            if (_localStorageWrapper == null)
            {
                return null;
            }

            ITrl reportTableTrl;

            if (_localStorageWrapper.ObjectExists("TABLE", _workflowLocalStorageSetting.DatabaseName, ReportName))
            {
                reportTableTrl = GetTableTrl(_workflowLocalStorageSetting.DatabaseName, ReportName);
            }
            else
            {
                return null;
            }

            var res = reportTableTrl.GetColumnTrls().Select(c => c.Name).ToList();

            return res;
        }

        protected override FastTable GetReportTable()
        {
            // TableIndex 0 means the step's selected output; any other value is matched against
            // AvailableOutputs, and null is returned when nothing matches.
            if (_workflowLocalStorageSetting.TableIndex == 0)
            {
                return StepWorkflow.SelectedOutput;
            }

            return StepWorkflow.AvailableOutputs.FirstOrDefault(t => t.TableIndex == _workflowLocalStorageSetting.TableIndex);
        }

        /// <summary>
        /// Builds the dialog input from the current state and, on OK, writes the user's choices
        /// back into either the single setting or the per-output list.
        /// </summary>
        public override bool ShowSettingsDialog()
        {
            try
            {
                ICollection<FastTable> sourceTables = new List<FastTable>();
                ICollection<LocalStorageData> localStorageDatas = new List<LocalStorageData>();

                if (ReportExist)
                {
                    // An existing report is edited only for its own source table and current
                    // names.
                    sourceTables.Add(StepWorkflow.AvailableOutputs.FirstOrDefault(t => t.TableIndex == _workflowLocalStorageSetting.TableIndex));

                    localStorageDatas.Add(new LocalStorageData()
                    {
                        DatabaseName = _workflowLocalStorageSetting.DatabaseName,
                        TableName = _workflowLocalStorageSetting.TableName,
                        ColumnSettings = _workflowLocalStorageSetting.ColumnSettings
                    });
                }
                else
                {
                    sourceTables = StepWorkflow.AvailableOutputs;

                    // Each output gets a numbered copy of the base name when there are several,
                    // e.g. base name "Out" with three outputs gives Out_1, Out_2 and Out_3; with
                    // one output the name stays "Out".
                    for (var i = 0; i < sourceTables.Count; i++)
                    {
                        var table = sourceTables.ElementAt(i);
                        var tableName = _workflowLocalStorageSetting.TableName;

                        if (sourceTables.Count > 1)
                        {
                            tableName += "_" + (i + 1);
                        }

                        localStorageDatas.Add(new LocalStorageData()
                        {
                            DatabaseName = _workflowLocalStorageSetting.DatabaseName,
                            TableName = tableName,
                            ColumnSettings = _workflowLocalStorageSetting.ColumnSettings
                        });
                    }
                }

                // The dialog may replace or edit localStorageDatas through ref, so the counts
                // checked below are those after the user has finished.
                DialogResult result = ShowWithSettings(null, null, sourceTables, ref localStorageDatas, true, true);

                if (result == DialogResult.OK)
                {
                    if (localStorageDatas.Count == 0)
                    {
                        return false;
                    }

                    // A single entry updates the single setting and leaves the per-output list as
                    // it was; several entries replace the list, and each entry keeps its Include
                    // flag.
                    if (localStorageDatas.Count == 1)
                    {
                        var localStorageData = localStorageDatas.First();

                        _workflowLocalStorageSetting.DatabaseName = localStorageData.DatabaseName;
                        _workflowLocalStorageSetting.TableName = localStorageData.TableName;
                        _workflowLocalStorageSetting.TableIndex = localStorageData.SourceTable.TableIndex;
                        _workflowLocalStorageSetting.ColumnSettings = localStorageData.ColumnSettings.ToList();
                    }
                    else
                    {
                        _workflowLocalStorageSettings.Clear();

                        foreach (LocalStorageData localStorageData in localStorageDatas)
                        {
                            var workflowLocalStorageSetting = new WorkflowLocalStorageSetting(_projectName);

                            workflowLocalStorageSetting.DatabaseName = localStorageData.DatabaseName;
                            workflowLocalStorageSetting.TableName = localStorageData.TableName;
                            workflowLocalStorageSetting.TableIndex = localStorageData.SourceTable.TableIndex;
                            workflowLocalStorageSetting.ColumnSettings = localStorageData.ColumnSettings.ToList();
                            workflowLocalStorageSetting.Include = localStorageData.Include;

                            _workflowLocalStorageSettings.Add(workflowLocalStorageSetting);
                        }
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                string message = e.ToString();

                // The error box is shown and the exception logged on the UI thread through
                // BeginInvoke; the method then returns false.
                Plugin.BeginInvoke(() =>
                {
                    ConfirmationForm.Show(
                        Confirmations.Ok,
                        ConfirmationButtons.OK,
                        System.Drawing.SystemIcons.Error,
                        Global.GetString("Import into Local Storage"),
                        Global.GetString("Data import was failed"),
                        null);

                    WorkflowLogging.LogError(e);

                });
            }

            return false;
        }

        /// <summary>
        /// Virtual wrapper around the static dialog call, so a subclass can supply the dialog
        /// result without showing a form.
        /// </summary>
        protected virtual DialogResult ShowWithSettings(
            IConnection sourceConnection,
            IActiveStorageSource adapter,
            ICollection<FastTable> sourceTables,
            ref ICollection<LocalStorageData> localStorageDatas,
            bool includeAllTables,
            bool editOnlyDBAndTableName)
        {
            return LocalStorageDestinationForm.ShowWithSettings(sourceConnection, adapter, sourceTables, ref localStorageDatas, includeAllTables, editOnlyDBAndTableName);
        }

        public override void GenerateReport()
        {
            // Does nothing while a run is active, before the step's output is prepared, or when
            // there are no outputs.
            if (IsRunning || !StepWorkflow.IsOutputPrepared || !StepWorkflow.AvailableOutputs.Any())
            {
                return;
            }

            // IsRunning is set before the task starts, so a second call made before the task runs
            // still returns early.
            IsRunning = true;
            _cancel = false;

            Task.Run(() => GenerateReportInThread());
        }

        /// <summary>
        /// Each step checks _cancel before the next one, and every exit path reaches the finally
        /// block that clears IsRunning and raises ReportDoneEvent.
        /// </summary>
        private void GenerateReportInThread()
        {
            try
            {
                GenerateReportName();

                if (_cancel)
                {
                    return;
                }

                // Drops the table under the name chosen above before the source is selected and
                // renamed.
                RemoveTableFromLs();

                if (_cancel)
                {
                    return;
                }

                var table = BeforeGenerateReport();

                if (table == null)
                {
                    return;
                }

                // With no database name nothing is exported, but the outer finally still reports
                // completion.
                if (!string.IsNullOrEmpty(_workflowLocalStorageSetting.DatabaseName))
                {
                    RemoveTableIfExists();

                    try
                    {
                        var destinationTable = GetDestinationTable(table);

                        if (_cancel)
                        {
                            return;
                        }

                        var ar = _localStorageWrapper.SaveLocalStorage(destinationTable, null, _workflowLocalStorageSetting.DatabaseName, false, ReportName, false);
                        // Blocks until the save finishes, so CreateTableTrl can find the new table
                        // and ShowCreatedObject sees it as existing.
                        ar.AsyncWaitHandle.WaitOne();
                        CreateTableTrl();
                        ShowCreatedObject();

                        WorkflowLogging.LogInfo(string.Format("Report '{0}' trl: {1}", ReportName, ReportTrl));
                    }
                    catch (Exception ex)
                    {
                        SendNotification(new WorkflowException("An error occurred during exporting output to Local Storage", "Save Output error", ex));
                    }
                    finally
                    {
                        // Restores the plugin's current connection to the step connection whether
                        // the save succeeded or failed.
                        Plugin.CurrentConnection = StepWorkflow.StepConnection;
                    }
                }
            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex);
                return;
            }
            finally
            {
                IsRunning = false;
                // The cancel flag is reported to listeners and then reset, so the next run starts
                // uncancelled.
                ReportDoneEvent(_cancel);
                _cancel = false;
            }
        }

        /// <summary>
        /// Alerts that the object was added and opens its data view, but only when the table is
        /// confirmed to exist.
        /// </summary>
        private void ShowCreatedObject()
        {
            if (ReportExist)
            {
                _workflowLocalStorageSetting.TableName = ReportName;
                NotificationManager.DBObjectAlert(this, _reportTrl, ObjectActivity.Add);
                ShowDataView();
            }
        }

        private void RemoveTableIfExists()
        {
            // The trl is refreshed first so the drop targets the table under the current database
            // and name.
            if (ReportExist)
            {
                CreateTableTrl();

                RemoveTableFromLs();
            }
        }

        /// <summary>
        /// With exactly one output the selected output is used and its index is recorded; otherwise
        /// the output whose TableIndex matches is used, or null if none does. The chosen FastTable
        /// is renamed to ReportName, which changes the step's own output object.
        /// </summary>
        private FastTable BeforeGenerateReport()
        {
            FastTable table = null;

            //if parent has single output table then select parent selected table
            if (StepWorkflow.AvailableOutputs.Count == 1)
            {
                table = StepWorkflow.SelectedOutput;
                _workflowLocalStorageSetting.TableIndex = table.TableIndex;
            }
            else
            {
                //else select table by Index
                table = StepWorkflow.AvailableOutputs.FirstOrDefault(t => t.TableIndex == _workflowLocalStorageSetting.TableIndex);
            }

            if (table != null)
            {
                table.TableName = ReportName;
            }

            return table;
        }

        /// <summary>
        /// Fetches an empty destination table shaped by the column settings, then copies every
        /// source row into it, converting each value to the destination column's type.
        /// </summary>
        private FastTable GetDestinationTable(FastTable table)
        {
            FastTable destinationTable = null;

            //FetchDestinationTable call GUI and cannot be last in UI.Invoke 
            //because after the UI.Invoke there is a heavy operation SaveLocalStorage that causes error
            Plugin.Invoke(() =>
            {
                _localStorageWrapper.FetchDestinationTable(StepWorkflow.StepConnection, null, table,
                        new LocalStorageData
                        {
                            DatabaseName = _workflowLocalStorageSetting.DatabaseName,
                            TableName = _workflowLocalStorageSetting.TableName,
                            ColumnSettings = _workflowLocalStorageSetting.ColumnSettings
                        },
                        out destinationTable);
            });

            // A cancel stops the copy part-way; GenerateReportInThread then checks the flag and
            // returns before saving.
            foreach (FastRow row in table.Rows)
            {
                if (_cancel)
                {
                    break;
                }

                var rowValues = new System.Collections.ArrayList();

                // Destination columns drive the loop, so source columns not in the destination are
                // skipped and values are matched by column name rather than position.
                foreach (var column in destinationTable.Columns)
                {
                    if (row.IsNull(column.ColumnName))
                    {
                        rowValues.Add(null);
                    }
                    else
                    {
                        var val = GetVal(column, row.ItemArray[table.Columns.IndexOf(column.ColumnName)]);

                        rowValues.Add(val);
                    }
                }

                destinationTable.AddRow(rowValues.ToArray());
            }

            return destinationTable;
        }

        /// <summary>
        /// SQL null types become null. Values already of the column's type pass through unchanged,
        /// and only Int64, Double, String and DateTime columns are converted, chosen by type name.
        /// For example, the string "3.5" in a Double column becomes 3.5, while "abc" becomes 0; a
        /// value that Convert cannot handle throws, and GenerateReportInThread reports that as a
        /// save error.
        /// </summary>
        private object GetVal(FastColumn column, object val)
        {
            if (val is System.Data.SqlTypes.INullable nullableVal)
            {
                if (nullableVal.IsNull)
                {
                    return null;
                }
            }

            if (column.DataType != val.GetType())
            {
                if (column.DataType.Name == "Int64")
                {
                    val = Convert.ToInt64(val);
                }
                else if (column.DataType.Name == "Double")
                {
                    if (double.TryParse(val.ToString(), out var d))
                    {
                        val = d;
                    }
                    else
                    {
                        val = 0;
                    }
                }
                else if (column.DataType.Name == "String")
                {
                    val = val.ToString();
                }
                else if (column.DataType.Name == "DateTime")
                {
                    val = Convert.ToDateTime(val.ToString());
                }
            }

            return val;
        }

        /// <summary>
        /// An empty name is replaced by the first free numbered name, tried from index 0 up to 99.
        /// Because the base name is empty, the candidates are "0", "1" and so on; if tables "0" and
        /// "1" exist, the name becomes "2". A name that is too long is cut to the Local Storage
        /// maximum.
        /// </summary>
        private void GenerateReportName()
        {
            if (string.IsNullOrEmpty(ReportName))
            {
                var tableName = ReportName;
                int index = 0;

                while (_localStorageWrapper.ObjectExists("TABLE", _workflowLocalStorageSetting.DatabaseName, tableName + index))
                {
                    index++;

                    // The exception is thrown when the index reaches 100, before that name is
                    // checked.
                    if (index == 100)
                    {
                        throw new Exception("Unable generate Output name to LS");
                    }
                }

                ReportName = tableName + index;
            }
            else
            {
                if (ReportName.Length > LocalStorage.MAX_LENGHT_TABLE_NAME)
                {
                    ReportName = ReportName.Substring(0, LocalStorage.MAX_LENGHT_TABLE_NAME);
                }
            }
        }

        /// <summary>
        /// Sets _reportTrl to null when the table does not exist, so callers must handle a null
        /// trl.
        /// </summary>
        protected void CreateTableTrl()
        {
            _reportTrl = GetTableTrl(_workflowLocalStorageSetting.DatabaseName, ReportName);
        }

        /// <summary>
        /// Uses the first Local Storage connection node in the connection hierarchy, and returns
        /// the table trl only when the scheme reports that the table exists; otherwise it returns
        /// null.
        /// </summary>
        protected virtual ITrl GetTableTrl(string dataBaseName, string tableName)
        {
            ITrl reportTrl = null;

            var provider = Provider.Instance("Local Storage");

            var connectNodes = Global.ConnHierarchy.FindAll(provider.ConnectMediatorType);

            var node = connectNodes[0];

            IConnection connection;

            lock (_key)
            {
                connection = ConnectionFacade.GetConnection(node.ConnectOptions, true, null);
            }

            TrlScheme trlScheme = (TrlScheme)connection.Scheme;

            ITrl reportTableTrl = trlScheme.ImplementTrl("TABLE", dataBaseName, tableName, string.Empty, string.Empty, connection);

            if (trlScheme.ExistsTrl(reportTableTrl))
            {
                return reportTableTrl;
            }

            return reportTrl;
        }

        public override void OpenReport()
        {
            // Existence is checked through the static LocalStorage class rather than the wrapper,
            // and the tab is opened for the cached trl.
            if (LocalStorage.ObjectExists("TABLE", _workflowLocalStorageSetting.DatabaseName, ReportName))
            {
                ShowTabInDov(_reportTrl);
            }
        }

        public override void RenameReport(string newName)
        {
            // The new name is stored even when there is no renamable trl, so the next generation
            // uses it.
            _workflowLocalStorageSetting.TableName = newName;
            var rename = _reportTrl as ITrlRename;
            
            if (rename == null)
            {
                return;
            }
            
            IsRunning = true;

            try
            {
                // The wrapper may return a different trl for the renamed table, and that trl
                // replaces the cached one.
                var replacedTrl = _localStorageWrapper.RenameReport(newName, rename, _reportTrl);

                if (replacedTrl != null)
                {
                    _reportTrl = replacedTrl;
                }
            }
            finally
            {
                IsRunning = false;
            }
        }

        /// <summary>
        /// Returns true whenever no exception occurs, including when there was no table to drop.
        /// </summary>
        internal override bool Remove()
        {
            try
            {
                IsRunning = true;
                RemoveTableFromLs();
                return true;
            }
            catch (Exception e)
            {
                WorkflowLogging.LogError(e);
            }
            finally
            {
                IsRunning = false;
            }

            return false;
        }

        /// <summary>
        /// Drops the report's table by running the trl's drop SQL, checking first that the table
        /// still exists under the trl's schema and name.
        /// </summary>
        private void RemoveTableFromLs()
        {
            if (!ReportExist)
            {
                return;
            }

            if (ReportTrl == null)
            {
                CreateTableTrl();
            }

            var name = ReportTrl as ITrl;

            if (name != null)
            {
                if (!_localStorageWrapper.ObjectExists("TABLE", name.Parser.Schema, name.Name))
                {
                    return;
                }

                var drop = name as ITrlDrop;
                string dropSql = drop.GetDropSql(null);

                if (!string.IsNullOrEmpty(dropSql))
                {
                    using (var engine = new ScriptEngine(name.Connection))
                    {
                        foreach (var result in engine.ExecuteScript(dropSql, Array.Empty<object>()))
                        {
                            // Any failed script result ends removal silently, and no remove alert
                            // is raised.
                            if (result.Exception != null)
                            {
                                return;
                            }
                        }

                        NotificationManager.DBObjectAlert(this, name, ObjectActivity.Remove, null, dropSql);
                    }
                }
            }
        }

        public override IReport CloneReport(IStepWorkflow step)
        {
            // The clone gets its own wrapper instance; the settings are copied afterwards by
            // CloneSettings.
            var report = new ReportLs(_bgProcessFactory, step, ReportType, _projectName, Guid.NewGuid(), new LocalStorageWrapper());

            // step, report type, and Guid should not be cloned
            report.CloneSettings(this);

            return report;
        }

        /// <summary>
        /// Copies only the database, table name and table index of the other report's single
        /// setting; column settings and the per-output list are not copied. Both reports must have
        /// the same report type and runtime class.
        /// </summary>
        public override void CloneSettings(IReport otherReport)
        {
            if (otherReport == null)
            {
                throw new ArgumentNullException("reportItem");
            }

            if (otherReport.ReportType != ReportType || otherReport.GetType() != GetType())
            {
                throw new ArgumentException("Cannot clone settings from incompatible report type");
            }

            WorkflowLocalStorageSetting otherWorkflowLocalStorageSetting = ((ReportLs)otherReport)._workflowLocalStorageSetting;

            _workflowLocalStorageSetting.DatabaseName = otherWorkflowLocalStorageSetting.DatabaseName;
            _workflowLocalStorageSetting.TableName = otherWorkflowLocalStorageSetting.TableName;
            _workflowLocalStorageSetting.TableIndex = otherWorkflowLocalStorageSetting.TableIndex;

            if (!string.IsNullOrWhiteSpace(_workflowLocalStorageSetting.TableName))
            {
                ReportName = _workflowLocalStorageSetting.TableName;
            }
        }

        /// <summary>
        /// Checks the step's outputs and the index range, copies the base settings, then overrides
        /// them with the other report's per-output entry at outputIndex. That report's list must
        /// have an entry at that index, which means it was set up in the dialog with several
        /// outputs.
        /// </summary>
        public override void CloneSettings(IReport otherReport, int outputIndex)
        {
            if (!StepWorkflow.IsOutputPrepared || !StepWorkflow.AvailableOutputs.Any())
            {
                throw new ArgumentNullException("Parent step is missing outputs");
            }

            if (outputIndex < 0)
            {
                throw new ArgumentException("Invalid container row index");
            }

            if (outputIndex >= StepWorkflow.AvailableOutputs.Count)
            {
                throw new IndexOutOfRangeException("Included container index out of range");
            }

            CloneSettings(otherReport);

            var otherWorkflowLocalStorageSetting = ((ReportLs)otherReport)._workflowLocalStorageSettings[outputIndex];
            MultipleOutputIndex = outputIndex;
            _workflowLocalStorageSetting.DatabaseName = otherWorkflowLocalStorageSetting.DatabaseName;
            _workflowLocalStorageSetting.TableName = otherWorkflowLocalStorageSetting.TableName;
            _workflowLocalStorageSetting.TableIndex = otherWorkflowLocalStorageSetting.TableIndex;
        }

        public override bool IsOutputIncluded(int outputRow)
        {
            // Valid only for rows in the per-output list, which is filled only when the dialog
            // returned more than one table.
            return _workflowLocalStorageSettings[outputRow].Include;
        }

        #region ICancellable Members

        public override bool CanCancel
        {
            get { return true; }
        }

        /// <summary>
        /// Does not stop work in progress; the background run stops at its next flag check and
        /// reports itself as cancelled.
        /// </summary>
        public override void Cancel()
        {
            _cancel = true;
        }

        #endregion ICancellable Members
    }
}
