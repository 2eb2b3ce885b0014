/*
 * Wraps a query-editor form as a workflow step with a connection. Run executes the editor's script
 * on the plugin UI thread, and clears the run flags without running when there is no form or no
 * text. Outputs is filled once under _outputLock from the form. It uses the form's Data table if
 * set, otherwise the result sets from ResultData, which may also move Output_id. Load reads the
 * connection from a .tsm project, or turns another non-.tef file into a .tef project. In both
 * cases it then runs the base load and restores output from the spool into the editor.
 */
using Quest.Toad.Gui.Module;
using Quest.WorkflowInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Plugin;
using Quest.Toad.Util;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Notification;
using Quest.FastData;
using DevExpress.DataProcessing;

namespace Quest.WorkflowEngine.Modules
{
	public class WorkflowQueryEditor : BaseWorkflowModuleWithConnection
	{
		private IQueryEditorForm _editorForm;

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
							GetOutputFromEditor();
						}
					}
				}
				return _outputs;
			}
		}

		public WorkflowQueryEditor(string workflowPath, bool loadExisting, IModuleFactory moduleFactory) : base(workflowPath, loadExisting, moduleFactory)
		{
			_baseProjectName = "QeProject";
			_projectExtension = ".tef";
		}

		private void GetOutputFromEditor()
		{
			try
			{
				// With no result the list stays empty; the finally still runs and sets
				// IsOutputPrepared to false.
				if (_editorForm == null || !_editorForm.IsResultAvailable) return;
				if(_editorForm.Data != null)
				{
					_outputs.Add(_editorForm.Data);
				}
				else
				{
					int id = Output_id;
					// Output_id is passed by ref and written back only when result sets were
					// returned.
					var results = _editorForm.ResultData(ref id);
					if (results != null)
					{
						_outputs.AddRange(results);
						Output_id = id;
					}
				}
			}
			catch(Exception ex)
			{
				// Errors are only logged; IsOutputPrepared still reflects whatever was added.
				WorkflowLogging.LogError(ex);			
			}
			finally
			{
				IsOutputPrepared = _outputs.Count > 0;
			}
		}

		private void SetOutputToEditor()
		{
			// The form must be touched on the UI thread, so the call re-enters itself there and
			// returns.
			if (Global.InvokeRequired)
			{
				Global.Invoke(() => SetOutputToEditor());
				return;
			}
			try
			{
				// The form converts spooled data using _useSpool and the project path; outputs are
				// then read again from the editor.
				_convertedTable = _editorForm.SetOutputToEditor(_useSpool, _projectPath);
				GetOutputFromEditor();
			}
			catch (Exception ex)
			{
				SendNotification(new WorkflowException("An error occured during resotring data from Spool to Editor", "Query Editor error", ex), null);
				// After a failed restore, spooling is switched off.
				_useSpool = false;
			}
		}

		public override IList<ReportTypeEnum> SupportedReports()
		{
			return new List<ReportTypeEnum> { ReportTypeEnum.TeamcopeSQLReport, ReportTypeEnum.TeamcoperFileReport, ReportTypeEnum.TeamcopePipeline };
		}

		public override void Run()
		{
			if (_editorForm == null || string.IsNullOrEmpty(_editorForm.EditorText))
			{
				IsOutputPrepared = false;
				IsManualRun = IsRunning = false;
				return; 
			}
			// The marshal comes after the emptiness check, so an empty editor returns on the
			// caller's thread.
			if(Plugin.InvokeRequired)
			{
				Plugin.Invoke(() => Run());
				return;
			}
			try
			{
				IsManualRun = true;
				_editorForm.ExecuteSqlScript(true);
				
			}
			catch (Exception ex)
			{
				IsManualRun = IsRunning = false;
				throw new WorkflowException("An error occured during running Query Editor", "Query Editor Error", ex);
			}
		}

		public override void Cancel()
		{
			_editorForm.CancelRunningQuery();
		}

		protected override void CreateModule()
		{
			Module = _editorForm = _moduleFactory.GetModule(ModuleEnum.QueryEditor) as IQueryEditorForm;
		}

		protected override void OnConnectionChanged(ConnectionEventArgs e)
		{
			// When an original connection is known but none is current, a matching connection is
			// looked up and, if found, given to the editor.
			if(OriginalConnection != null && Connection == null)
			{
				var conn = Quest.Toad.ConnectionManager.ConnectionFacade.GetConnection(OriginalConnection as ConnectMediator) as IConnection;
				if(conn != null)
					_editorForm.Connection = conn;
			}
		}

		protected override void AfterFormLoad()
		{
			//turn off toolbar items
			HideWizardBarToolbarItems("WizardBarEditor/0", "AnalystEditor", "SendToQueryBuilder", "SendSqlToAutomationTour", "OneClickToExcelFile", "OneClickToExcelInstance", "OneClickToExcelPivot", "OneClickToExcelQueryMultiple", "OneClickToExcelChart");
			base.AfterFormLoad();
		}

		public override void Load(string projectPath)
		{
			if (File.Exists(projectPath))
			{
				try
				{
					if (Path.GetExtension(projectPath) == ".tsm")
					{
						XmlDocument xmlBone = new XmlDocument();
						string data = ToadEditorFormat.ReadFile(projectPath);
						xmlBone.LoadXml(data);
						XmlElement connectionsNode = xmlBone["SqlModelerElement"]["Connections"];
						if (connectionsNode != null && connectionsNode.ChildNodes.Count > 0)
						{
							// Only the first entry under Connections is used to set the
							// connection.
							var connectMediator = ConnectMediator.CreateInstance(connectionsNode.ChildNodes[0].OuterXml);
							SetConnection(connectMediator);
						}
					}
					else if (Path.GetExtension(projectPath) != ".tef")
					{

						// The project path moves to .tef, and the source file's text is saved
						// there as a new editor file with no results.
						this._projectPath = Path.ChangeExtension(this._projectPath, ".tef");
						string contents = File.ReadAllText(projectPath);
						Quest.Toad.Editor.ToadEditorFormat.SaveFile(_projectPath, contents, null, new List<CommandResult>(), null, false);
					}
				}
				finally 
				{ 
					// The finally makes the base load and the spool restore run even if reading or
					// converting the file throws.
					base.Load(projectPath); 
					SetOutputToEditor(); 
				}
			}
		}

		public override void Save(bool includeData)
		{
			// The editor is told not to include data, whatever the argument says.
			_editorForm.IncludeData = false;
			base.Save(includeData);
		}

		public override IEnumerable<IConnectMediator> MissingConnections
		{
			get
			{
				// The original connection counts as missing only while there is no current
				// connection; otherwise the list is empty.
				if(Connection == null && OriginalConnection != null)
				{
					return new IConnectMediator[] { OriginalConnection };
				}
				return new IConnectMediator[0];
			}
		}

	}
}
