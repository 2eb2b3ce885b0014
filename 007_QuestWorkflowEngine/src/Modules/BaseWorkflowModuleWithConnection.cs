/*
 * Adds database connections, row-limit syncing and bind-parameter handling to the workflow module
 * base. Each instance subscribes to connection notifications when constructed and unsubscribes in
 * Close. A connection can be set from a mediator, reusing an open connection or else opening one,
 * or set directly; the direct path writes both the form's connection and a stored copy that
 * RefreshConnection uses to restore either side. Parameters are parsed from the form's SQL and
 * cached per query text. After each engine run, parameter values come from the global variables
 * during a run-all, or from the bind-variable store otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.Notification;
using Quest.Toad.SimplifyWorkflow;
using Quest.Toad.Util;
using Quest.WorkflowInterface;
using IConnection = Quest.Toad.Db.IConnection;
using ConnectMediator = Quest.Toad.ConnectionManager.ConnectMediator;
using ConnectionFacade = Quest.Toad.ConnectionManager.ConnectionFacade;
using AddConnections = Quest.Toad.ConnectionManager.AddConnections;

namespace Quest.WorkflowEngine.Modules
{
    public abstract class BaseWorkflowModuleWithConnection : BaseWorkflowModule, IModuleWithConnection, IConnectionEventSink
    {
        /// <summary>
        /// Fetch-row limit kept by the workflow: 0 means not yet captured from the form, and any
        /// negative value is stored as -1.
        /// </summary>
        protected int _explicitlySetFetchRowsWF = 0;
        /// <summary>
        /// Copy of the last connection set, kept so the form's connection can be restored from it.
        /// </summary>
        internal IConnection moduleConnection;
        protected BaseWorkflowModuleWithConnection(string workflowPath, bool loadExisting, IModuleFactory moduleFactory) : base(workflowPath, loadExisting, moduleFactory)
        {
            NotificationManager.AddSubscriber(this);
        }

        public override bool IsDataSourceModule { get { return true; } }

        #region Connections

        /// <summary>
        /// IsRunning stays true while the connection is resolved. If the lookup throws or returns
        /// null, AddConnectionsAndOpen is tried; its errors are sent as notifications, and nothing
        /// is set when both attempts fail.
        /// </summary>
        public void SetConnection(IConnectMediator connectMediator)
        {
            IsRunning = true;
            if (connectMediator != null)
            {
                IConnection publishConnection = null;
                try
                {
                    publishConnection = ConnectionFacade.GetConnection(
                        connectMediator as ConnectMediator, false);
                }
                catch
                {
                    publishConnection = null;
                }

                if (publishConnection == null)
                {
                    try
                    {
                        var connectionDictionary = AddConnections.AddConnectionsAndOpen(new List<IConnectMediator> { connectMediator });
                        if (connectionDictionary != null && connectionDictionary.Count > 0)
                        {
                            connectionDictionary.TryGetValue(connectMediator, out publishConnection);
                        }
                    }
                    catch (Exception e)
                    {
                        SendNotification(new WorkflowException(e.Message, "Error opening connection", e));
                    }
                }
                if (publishConnection != null)
                {
                    SetConnection(publishConnection);
                }
            }
            IsRunning = false;
        }

        public virtual IEnumerable<IConnection> ConnectionList
        {
            get
            {
                return null;
            }
        }

        public virtual IEnumerable<IConnectMediator> MissingConnections
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Requires the form to implement IConnectionControl; with no form, reads give null and
        /// writes are ignored.
        /// </summary>
        public virtual IConnection Connection
        {
            get
            {
                if (Module == null)
                {
                    return null;
                }
                return ((IConnectionControl)Module).Connection;
            }
            set
            {
                if (Module != null)
                {
                    ((IConnectionControl)Module).Connection = value;
                }
            }
        }

        /// <summary>
        /// Chained assignment gives the form and moduleConnection the same connection.
        /// </summary>
        public virtual void SetConnection(IConnection connection)
        {
            Connection = moduleConnection = connection;
        }

        #endregion

        #region Original Connections

        public IConnectMediator OriginalConnection { get; private set; }

        public void SetOriginalConnection(IConnectMediator mediator)
        {
            OriginalConnection = mediator;
        }

        #endregion

        #region IModuleWorkflow implementation

        /// <summary>
        /// Empty when the form is not an IWorkflowDocument, including when there is no form.
        /// </summary>
        public string Query
        {
            get
            {
                var sqlModule = Module as IWorkflowDocument;

                return sqlModule != null ? sqlModule.SQL : string.Empty;
            }
        }

        public string SelectedDatabase
        {
            get
            {
                var sqlModule = Module as ISqlDocument;

                return sqlModule?.SelectedDatabase;
            }
        }

        /// <summary>
        /// On the first load, with the limit still 0, the form's ReadRows is captured; later loads
        /// push the stored limit into the form.
        /// </summary>
        protected override void AfterFormLoad()
        {
            var rowLimit = Module as IRowLimit;

            if (_explicitlySetFetchRowsWF == 0)
            {
                _explicitlySetFetchRowsWF = rowLimit.ReadRows;
            }
            else
            {
                rowLimit.ReadRows = _explicitlySetFetchRowsWF;
            }
        }

        /// <summary>
        /// The getter returns -1 when the form lacks IRowLimit and prefers an explicit value over
        /// ReadRows. The setter maps any negative, e.g. -5, to -1 and stores it even when there is
        /// no form.
        /// </summary>
        public int ExplicitlySetFetchRows
        {
            get
            {
                var rowLimit = Module as IRowLimit;
                if(rowLimit == null)
                {
                    return -1;
                }

                if (rowLimit.ExplicitlySetFetchRows != null)
                {
                    return (int)rowLimit.ExplicitlySetFetchRows;
                }

                return rowLimit.ReadRows;
            }
            set
            {
                _explicitlySetFetchRowsWF = value < 0 ? -1 : value;

                var rowLimit = Module as IRowLimit;

                if (rowLimit != null)
                {
                    rowLimit.ExplicitlySetFetchRows = _explicitlySetFetchRowsWF;
                }
            }
        }

        /// <summary>
        /// Restores the form's connection from the stored copy's ConnectOptions, or captures the
        /// form's connection into the store; it does nothing when both are set or both are null.
        /// </summary>
        public void RefreshConnection()
        {
            if (Connection == null && moduleConnection != null)
            {
                SetConnection(moduleConnection.ConnectOptions);
            }
            else if (Connection != null && moduleConnection == null)
            {
                moduleConnection = Connection;
            }
        }

        #endregion IModuleWorkflow implementation.

        public virtual void ChangeCrossConnection(IConnectMediator connectMediatorOld)
        {

        }

        /// <summary>
        /// Setting refreshDataTypes makes the next read of Parameters reapply DbTypes. During a
        /// run-all, values come from the global variables; otherwise from the bind-variable store,
        /// and each value is also recorded as the last used one.
        /// </summary>
        protected override void CompleteEngine()
        {
            base.CompleteEngine();

            refreshDataTypes = true;

            if (WorkflowEngine.InstanceIsRunningAll)
            {
                if (Parameters != null)
                {
                    foreach (var p in Parameters)
                    {
                        foreach (var pVar in Global.GetVariablesMethod.Invoke())
                        {
                            // Names match case-insensitively through ToUpper; if several variables
                            // match, the last one wins.
                            if (pVar.ParameterName.ToUpper().Equals(p.ParameterName.ToUpper()))
                            {
                                p.Value = pVar.Value;
                                p.LastUsedValue = pVar.Value;
                            }
                        }
                    }
                }
            }
            else
            {
                RefreshParametersValue();

                if (Parameters != null)
                {
                    foreach (var param in Parameters)
                        param.LastUsedValue = param.Value;
                }
            }
        }

        public override void Close()
        {
            base.Close();
            NotificationManager.RemoveSubscriber(this);
        }

        #region IConnectionEventSink implementation

        protected virtual void OnConnectionChanged(ConnectionEventArgs e)
        {

        }

        /// <summary>
        /// Only the connection-created event is forwarded to OnConnectionChanged.
        /// </summary>
        public void ConnectionCreatedHandler(object sender, ConnectionEventArgs e)
        {
            OnConnectionChanged(e);
        }

        public virtual void ConnectionChangedHandler(object sender, ConnectionEventArgs e)
        {

        }

        public void ConnectionClosingHandler(object sender, ConnectionClosingEventArgs e)
        {

        }

        public virtual void ConnectionClosedHandler(object sender, ConnectionEventArgs e)
        {

        }

        public void ReleaseConnectionLocksHandler(object sender, ConnectionEventArgs e)
        {

        }
        #endregion

        #region Variables
        /// <summary>
        /// Serializes parameter parsing against this instance's connection.
        /// </summary>
        protected readonly object keyForConnection = new Object();
        private bool refreshDataTypes = false;
        private string parameterCacheQuery = null;
        private IToadDataParameter[] parameterCache = null;

        /// <summary>
        /// Null when there is no form. The cache is rebuilt whenever Query differs from the query
        /// it was built for; DbTypes are reapplied after engine completion or while
        /// Global.UpdateVariables is set.
        /// </summary>
        public IToadDataParameter[] Parameters
        {
            get
            {
                if (Module == null)
                {
                    return null;
                }

                if (parameterCacheQuery != Query)
                {
                    RefreshParameterCache();
                }

                if (refreshDataTypes || Global.UpdateVariables)
                {
                    parameterCache = RefreshDataTypes(parameterCache);
                    refreshDataTypes = false;
                }

                return parameterCache;
            }
        }

        /// <summary>
        /// The connection is checked again inside the lock. Each chunk is parsed separately and the
        /// parameters are concatenated in chunk order. With no connection the cache becomes empty
        /// and the query is not recorded, so the next read tries again.
        /// </summary>
        private void RefreshParameterCache()
        {
            var parameters = new List<ToadDataParameter>();
            if (Connection != null)
            {
                lock (keyForConnection)
                {
                    parameterCacheQuery = Query;
                    if (Connection != null)
                    {
                        foreach (var chunk in Global.GetChunksText(Connection, parameterCacheQuery))
                        {
                            var param = SqlFunction.EvaluateParameters(Connection, chunk, false);
                            foreach (var parameter in param)
                            {
                                parameters.Add(new ToadDataParameter(parameter));
                            }
                        }
                    }
                }
            }

            parameterCache = parameters.ToArray();
        }

        /// <summary>
        /// Returns null, which clears the cache, when there is no connection. Rows are matched by
        /// exact name, and DbType is set only when DataTypeString parses as a DbType name; other
        /// rows are skipped.
        /// </summary>
        private IToadDataParameter[] RefreshDataTypes(IToadDataParameter[] parameters)
        {
            if (Connection == null || parameters == null)
            {
                return null;
            }

            DataTable typeRows = Global.BindVariables.Filtered(Connection.TypeTrl, parameters.Select(x => x.Parameter).ToArray());

            foreach (DataRow row in typeRows.Rows)
            {
                IToadDataParameter param = parameters.Where(x => x.Parameter.ParameterName == row["Name"].ToString()).FirstOrDefault();

                DbType dbType;
                if (param != null && Enum.TryParse(row["DataTypeString"].ToString(), out dbType))
                {
                    param.Parameter.DbType = dbType;
                }
            }

            return parameters;
        }

        /// <summary>
        /// Reading Parameters here may reparse the query. Each parameter takes the Value of the
        /// store row whose Name matches exactly.
        /// </summary>
        private void RefreshParametersValue()
        {
            IToadDataParameter[] parameters = Parameters;

            if (Connection == null || parameters == null)
            {
                return;
            }


            DataTable typeRows = Global.BindVariables.Filtered(Connection.TypeTrl, parameters.Select(x => x.Parameter).ToArray());

            foreach (DataRow row in typeRows.Rows)
            {
                IToadDataParameter param = parameters
                    .Where(x => x.Parameter.ParameterName == row["Name"].ToString()).FirstOrDefault();

                if (param != null)
                {
                    param.Value = row["Value"];
                }
            }
        }

        #endregion

    }
}
