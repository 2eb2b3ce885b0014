// Stand-in for the desktop host's query builder document as a workbook step drives it: runs its query on its connection, keeps the result, saves and opens its project (.tsm).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Module;

namespace Quest.Toad.QueryBuilder
{
    public partial class QueryBuilder : IQueryBuilderForm, IConnectionControl, IEngineExecute, IRowLimit, IWorkflowDocument
    {
        private FastTable result;

        public override FastTable Data { get { return result; } }
        public bool IncludeData { get; set; }
        public string SQL { get { return Sql; } }
        public int ReadRows { get; set; } = 500;
        public int? ExplicitlySetFetchRows { get; set; }

        /// <summary>The project's connections that could not be opened (none: a stored connection is opened with the project).</summary>
        public IEnumerable<IConnectMediator> MissingConnections { get { return new IConnectMediator[0]; } }
        public IEnumerable<IConnection> ConnectionList { get { return Connection == null ? new IConnection[0] : new[] { Connection }; } }

        public event EventHandler BeforeEngineExecute;
        public event EventHandler<ExceptionEventArgs> AfterEngineException;
        public event EventHandler AfterEngineCompleted;

        public void DoChangeConnection(IConnection connection) { Connection = connection; }
        public void DoChangeConnection(KeyValuePair<IConnectMediator, IConnection> connectionMap, IEnumerable<IConnection> connections) { Connection = connectionMap.Value; }
        public void ClosedConnectionReload(IConnection connection) { }
        public bool HaveConnectionFromMissingConnection() { return false; }
        public void RemoveConnectionFromMissingConnection(IConnection connection) { }
        public void Reload(string file) { DoFileOpen(file ?? FileName); }
        public void SetData(FastTable table) { result = table; }

        /// <summary>Runs the built query; its first result set is the result.</summary>
        public void ExecuteSqlStatement()
        {
            CancelEventArgs before = new CancelEventArgs();
            BeforeEngineExecute?.Invoke(this, before);
            if (before.Cancel)
                return;
            try
            {
                if (Connection == null)
                    throw new InformationException("There is no connection for the query builder.");
                result = null;
                using (ScriptEngine engine = new ScriptEngine(Connection))
                    foreach (CommandResult r in engine.ExecuteScript(Sql))
                    {
                        if (r.Exception != null)
                            throw r.Exception;
                        if (result == null)
                            result = r.Result as FastTable;
                    }
                int limit = ExplicitlySetFetchRows ?? ReadRows;
                if (result != null && limit > 0 && result.Rows.Count > limit)
                {
                    FastTable limited = result.Clone(true);
                    for (int i = 0; i < limit; i++)
                        limited.AddRowAccepted(result.Rows[i].ItemArray);
                    result = limited;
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
            AfterEngineException?.Invoke(this, new ExceptionEventArgs(exception));
        }

        /// <summary>The query and its connection, under SqlModelerElement (the connections as GetConnections reads them).</summary>
        public override void DoFileSaveAs(string file)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("SqlModelerElement"));
            root.AppendChild(doc.CreateElement("Sql")).InnerText = Sql ?? string.Empty;
            XmlNode connections = root.AppendChild(doc.CreateElement("Connections"));
            Connection connection = Connection as Connection;
            if (connection != null && connection.ConnectOptions != null)
                connections.AppendChild(doc.ImportNode(connection.ConnectOptions.ToXml().DocumentElement, true));
            doc.Save(file);
            FileName = file;
        }

        public override void DoFileOpen(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            Sql = doc.SelectSingleNode("SqlModelerElement/Sql")?.InnerText;
            foreach (IConnectMediator mediator in GetConnections(file))
                Connection = ConnectionFacade.GetConnection((ConnectMediator)mediator, false);
            FileName = file;
            // Opening the project completes the document's load (as a run does), so a workbook step opened from a file finishes loading.
            AfterEngineCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
