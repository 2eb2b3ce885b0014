/*
 * Wraps a query-builder form as a workflow step that owns a database connection. Run executes the
 * form's SQL statement, creating the module first if needed. Outputs is the form's Data table,
 * added once under _outputLock. Connection changes, cross-connection remapping and connection
 * events all run under keyForConnection. A change saves the project, asks the form to switch, and
 * makes the form the active document again if it was active. moduleConnection holds the connection
 * the module was last set to. SetConnection and ConnectionChangedHandler use it to fill in
 * Connection when that is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Quest.Toad.Gui.Module;
using Quest.Toad.Plugin;
using Quest.WorkflowInterface;
using System.IO;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.FastData;

namespace Quest.WorkflowEngine.Modules
{
	public class WorkflowQueryBuilder : BaseWorkflowModuleWithConnection
	{		
		protected IQueryBuilderForm _queryBuilderForm;
		/// <summary>
		/// Guards SetConnection against re-entry: a nested call made while one is in progress
		/// returns at once.
		/// </summary>
		private bool settingConnection;

		public WorkflowQueryBuilder(string workflowPath, bool loadExisting, IModuleFactory moduleFactory) : base(workflowPath, loadExisting, moduleFactory)
		{
			_baseProjectName = "QbProject";
			_projectExtension = ".tsm";
		}

		public override IList<FastTable> Outputs
		{
			get
			{
				if (_outputs.Count == 0) // not thread safe
				{
					lock (_outputLock)
					{
						if (_outputs.Count == 0) // now it's thread safe
						{
							try
							{
								if (Module != null && Module.Data != null)
								{
									_outputs.Add(Module.Data);
								}
							}
							catch (Exception ex)
							{
								// Failures are reported as notifications rather than thrown, so
								// reading Outputs never raises here.
								SendNotification(new WorkflowException("", "Query Builder", ex), null);
								IsOutputPrepared = false;
							}
						}
					}
				}
				return _outputs;
			}
		}

		public override IConnection Connection
		{
			get
			{
				return base.Connection;
			}

			set
			{

				lock (keyForConnection)
				{
					// While no connection is set and the form is not loaded, the value is only
					// stored, with no save and no call into the form.
					if (base.Connection == null && !_queryBuilderForm.IsLoaded)
					{
						base.Connection = moduleConnection = value;
						return;
					}
					else if (base.Connection != value)
					{
						try
						{
							// The project is saved with data before the form is asked to change
							// connection.
							Save(true);
							// Whether the form was the active document is captured before the
							// change, so activation can be restored afterwards.
							bool isActive = IsActivate();
							IConnection newCon = value;
							_queryBuilderForm.DoChangeConnection(newCon);

							// moduleConnection follows only when base.Connection equals the new
							// value after the form's change.
							if (base.Connection == newCon) moduleConnection = newCon;
							if(isActive) Plugin.MainForm.SetActiveForm(Module);
						}
						catch (Exception ex)
						{
							// A failed change is reported as a notification; the previous
							// connection values stay as they were.
							SendNotification(new WorkflowException(ex.Message, "Failed to change connection", ex), null);
						}
					}
				}
			}
		}

		public override IEnumerable<IConnection> ConnectionList
		{
			// Null until CreateModule has created the form, and again after CloseModule.
			get { return _queryBuilderForm?.ConnectionList; }
		}

		public override IEnumerable<IConnectMediator> MissingConnections
		{
			get { return _queryBuilderForm?.MissingConnections; }
		}

		protected override void CreateModule()
		{
			Module = _queryBuilderForm = _moduleFactory.GetModule(ModuleEnum.QueryBuilder) as IQueryBuilderForm;
		}

		protected override void AfterFormLoad()
		{
			//turn off toolbar items
			HideWizardBarToolbarItems("WizardBarQueryBuilder/0", "QueryBuilderToolbar", "QBPublish", "SendToAutomationFromQB", "SendToSmartGridFromQueryBuilder", "OneClickToExcelFile", "OneClickToExcelInstance", "OneClickToExcelPivot", "OneClickToExcelQueryMultiple", "OneClickToExcelChart");
			base.AfterFormLoad();
		}

		public override IList<ReportTypeEnum> SupportedReports()
		{
			return new List<ReportTypeEnum> {
				ReportTypeEnum.TeamcopeSQLReport,
				ReportTypeEnum.TeamcoperFileReport,
				ReportTypeEnum.TeamcopePipeline
			};
		}

		public override void Run()
		{
			if (_queryBuilderForm == null) ActivateModule(); // sometimes Run runs before Load
			try
			{
				IsManualRun = true;
				IsOutputPrepared = false;
				_queryBuilderForm.ExecuteSqlStatement();
				
			}
			catch(Exception ex)
			{
				IsManualRun = IsRunning = false;
				// Run flags are cleared before the wrapped error propagates.
				throw new WorkflowException(null, "Query Builder Error", ex);
			}
		}

		public override void Cancel()
		{
			_queryBuilderForm?.CancelRunningQuery();
			IsManualRun = IsRunning = false;
		}

		protected override void CloseModule()
		{
			// Clearing the form makes the connection handlers and SetConnection skip their form
			// work after close.
			Module = _queryBuilderForm = null;
		}

		protected override void CompleteEngine()
		{
			// When data was spooled, the table is loaded from the project's .ft file and given to
			// the form before base completion. The flag is cleared first, so the spool is loaded
			// once.
			if (_useSpool)
			{
				_useSpool = false;
				_convertedTable = FastTable.LoadWithSpool(Path.ChangeExtension(_projectPath, ".ft"));
				_queryBuilderForm.SetData(_convertedTable);
			}
			base.CompleteEngine();
		}

		public override void Save(bool includeData)
		{
			// While any connection is missing, saving is skipped entirely.
			if (MissingConnections.Any())
			{
				return;
			}

			// The form is told not to include data, whatever the includeData argument says.
			_queryBuilderForm.IncludeData = false;
			base.Save(includeData);
		}

		public override void ChangeCrossConnection(IConnectMediator connectMediatorOld)
		{
			try
			{
				Save(true);
				Dictionary<IConnectMediator, IConnection> dict = MapConnections(connectMediatorOld);
				// A null map means nothing was mapped, so the form keeps its connections.
				if (dict == null)
				{
					return;
				}
				// Only the first mapping is applied; FirstOrDefault on an empty dictionary gives a
				// pair with null key and value.
				KeyValuePair<IConnectMediator, IConnection> connMap = dict.FirstOrDefault();
				bool isActive = IsActivate();
				_queryBuilderForm.DoChangeConnection(connMap, ConnectionList);
				if(isActive) Plugin.MainForm.SetActiveForm(Module);
			}
			catch (Exception ex)
			{
				SendNotification(new WorkflowException(ex.Message, "Failed to change connection", ex), null);
			}
		}

		/// <summary>
		/// Maps only the one old mediator; subclasses can replace how mapping and opening happen.
		/// </summary>
		protected virtual Dictionary<IConnectMediator, IConnection> MapConnections(IConnectMediator connectMediatorOld)
		{
			var dict = AddConnections.MapConnectionsAndOpen(new List<IConnectMediator> { connectMediatorOld });
			return dict;
		}

		private bool IsActivate()
		{
			IQueryBuilderForm actDoc = Plugin.MainForm.ActiveDocument as IQueryBuilderForm;
			bool valueBool = actDoc == this._queryBuilderForm;
			return valueBool;
		}

		public override void ConnectionClosedHandler(object sender, ConnectionEventArgs e)
		{
			// The reload runs in a background task but still waits for keyForConnection, so it
			// never overlaps a connection change.
			Task.Run(() => {
				lock (keyForConnection)
				{
					if (_queryBuilderForm != null)
					{
						_queryBuilderForm.ClosedConnectionReload(e.Connection);
					}
				}
			});
		}

		public override void ConnectionChangedHandler(object sender, ConnectionEventArgs e)
		{
			Task.Run(() =>
			{
				lock (keyForConnection)
				{
					if(_queryBuilderForm == null)
					{
						return;
					}
					IConnectMediator changedConnection = e.Connection.ConnectOptions;
					if (_queryBuilderForm.MissingConnections.Any(mc => mc.IsEqual(changedConnection)))
					{
						// If the changed connection is the last missing one, the form checks
						// whether it now has it and reloads if so. Otherwise only that connection
						// is removed from the missing list.
						if (_queryBuilderForm.MissingConnections.Count() == 1)
						{
							bool haveChange = _queryBuilderForm.HaveConnectionFromMissingConnection();
							if (haveChange) _queryBuilderForm.Reload(null);
						}
						else
						{
							_queryBuilderForm.RemoveConnectionFromMissingConnection(e.Connection);
						}
					}

					if (Connection != null && moduleConnection == null)
					{
						moduleConnection = Connection;
					}
				}
			});

		}

		public override void SetConnection(IConnection connection)
		{
			if (! settingConnection) 
			{ 
				settingConnection = true; 
			}
			else
			{ 
				return; 
			}
			try
			{
				lock (keyForConnection)
				{
					if (_queryBuilderForm != null)
					{
						// Cases are tried in order: missing connections first, then restoring
						// moduleConnection, then the argument, which is used only when both
						// Connection and moduleConnection are null.
						if (_queryBuilderForm.MissingConnections.Any())
						{
							bool haveChange = _queryBuilderForm.HaveConnectionFromMissingConnection();
							if (haveChange) _queryBuilderForm.Reload(null);
						}
						else if(Connection == null && moduleConnection != null)
						{
							Connection = moduleConnection;
						}
						else if(Connection == null && moduleConnection == null && connection != null)
						{
							base.SetConnection(connection);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Error = new WorkflowException("","",ex);
			}
			// Any exception was caught and stored in Error above, so the flag is cleared on
			// failure as well.
			settingConnection = false;
		}
	}
}
