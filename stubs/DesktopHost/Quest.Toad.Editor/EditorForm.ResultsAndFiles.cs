// Stand-in for the desktop host's SQL editor document as a workbook step drives it: runs its script on the connection, keeps the result sets, loads and saves its text.
using System;
using System.Collections.Generic;
using System.IO;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Module;

namespace Quest.Toad.Editor
{
    public partial class EditorForm : IQueryEditorForm, IConnectionControl, IEngineExecute, IRowLimit, IWorkflowDocument
    {
        private readonly List<FastTable> results = new List<FastTable>();

        public bool IsPublishingMenuItemVisible { get; set; }

        public bool IsResultAvailable { get { return results.Count > 0; } }

        /// <summary>The last result set of the last run.</summary>
        public override FastTable Data { get { return results.Count == 1 ? results[0] : null; } }

        public string EditorText { get { return EditorControl.Text; } }

        /// <summary>The statements the step runs (its bind variables are the step's parameters).</summary>
        public string SQL { get { return EditorControl.Text; } }

        public bool IncludeData { get; set; }

        /// <summary>Rows read per result set (-1: all).</summary>
        public int ReadRows { get; set; } = 500;

        public int? ExplicitlySetFetchRows { get; set; }

        public event EventHandler BeforeEngineExecute;
        public event EventHandler<ExceptionEventArgs> AfterEngineException;
        public event EventHandler AfterEngineCompleted;

        /// <summary>All result sets of the last run, numbered by TableIndex; selectedId is kept when it is among them.</summary>
        public List<FastTable> ResultData(ref int selectedId)
        {
            if (results.Count == 0)
                return null;
            int id = selectedId;
            if (!results.Exists(t => t.TableIndex == id))
                selectedId = results[0].TableIndex;
            return new List<FastTable>(results);
        }

        /// <summary>Puts back the result kept in the project's spool file (.ft) when there is one.</summary>
        public FastTable SetOutputToEditor(bool useSpool, string projectPath)
        {
            string spool = Path.ChangeExtension(projectPath, ".ft");
            FastTable table = null;
            if (useSpool && File.Exists(spool))
            {
                table = FastTable.LoadWithSpool(spool);
                results.Clear();
                results.Add(table);
            }
            // Putting back the results completes the editor's load (as an engine run does), so a workbook step opened from a file finishes loading.
            AfterEngineCompleted?.Invoke(this, EventArgs.Empty);
            return table;
        }

        /// <summary>Runs every statement; each row-returning statement gives one result set.</summary>
        public void ExecuteSqlScript(bool asScript)
        {
            System.ComponentModel.CancelEventArgs before = new System.ComponentModel.CancelEventArgs();
            BeforeEngineExecute?.Invoke(this, before);
            if (before.Cancel)
                return;
            try
            {
                if (Connection == null)
                    throw new InformationException("There is no connection for the editor.");
                results.Clear();
                using (ScriptEngine engine = new ScriptEngine(Connection))
                {
                    foreach (CommandResult r in engine.ExecuteScript(asScript ? EditorControl.Text : EditorControl.SendSql()))
                    {
                        if (r.Exception != null)
                            throw r.Exception;
                        FastTable table = r.Result as FastTable;
                        if (table != null)
                        {
                            int limit = ExplicitlySetFetchRows ?? ReadRows;
                            if (limit > 0 && table.Rows.Count > limit)
                            {
                                FastTable limited = table.Clone(true);
                                for (int i = 0; i < limit; i++)
                                    limited.AddRowAccepted(table.Rows[i].ItemArray);
                                table = limited;
                            }
                            table.TableIndex = results.Count;
                            results.Add(table);
                        }
                    }
                }
                AfterEngineCompleted?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                RaiseAfterEngineExceptionEvent(ex);
            }
        }

        public void CancelRunningQuery()
        {
            Connection connection = Connection as Connection;
            if (connection != null)
                connection.Cancel();
        }

        public void RaiseAfterEngineExceptionEvent(Exception exception)
        {
            ExceptionEventArgs args = new ExceptionEventArgs(exception);
            AfterEngineException?.Invoke(this, args);
        }

        public override void DoFileOpen(string file)
        {
            EditorControl.DoFileOpen(file);
            // The editor file keeps its connection (here beside it, in <file>.connection): it is opened again with the file.
            if (File.Exists(file + ".connection"))
                Connection = Quest.Toad.ConnectionManager.ConnectionFacade.GetConnection(Quest.Toad.ConnectionManager.ConnectMediator.CreateInstance(File.ReadAllText(file + ".connection")), false);
            FileName = file;
            EditorControl.IsModified = false;
        }

        public override void DoFileSaveAs(string file)
        {
            File.WriteAllText(file, EditorControl.Text ?? string.Empty);
            Connection connection = Connection as Connection;
            if (connection != null && connection.ConnectOptions != null)
                File.WriteAllText(file + ".connection", connection.ConnectOptions.ToXml().OuterXml);
            FileName = file;
            EditorControl.IsModified = false;
        }

        public override bool IsModified
        {
            get { return EditorControl.IsModified; }
            set { EditorControl.IsModified = value; }
        }
    }
}
