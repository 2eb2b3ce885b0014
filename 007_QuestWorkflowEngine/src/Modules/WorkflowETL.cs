/*
 * Wraps the data-cleansing (ETL) form as a workflow step. Run passes Source to the form and keeps
 * the returned ETLEngine, so Cancel can stop it while it is processing. With no Source, Run clears
 * the run flags instead. Outputs is the form's Data table, added once under _outputLock. When no
 * data is available, IsOutputPrepared is cleared and the list stays empty, so a later read tries
 * again. CreateModule subscribes to RulesUpdated, whose handler asks the user to refresh, with the
 * wording and notification type chosen by the profiling sample type.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Plugin;
using Quest.Toad.Gui.Module;
using Quest.WorkflowInterface;
using Quest.FastETL;
using Quest.Toad.LocalStorage;
using Quest.FastData;

namespace Quest.WorkflowEngine.Modules
{
	public class WorkflowETL : BaseWorkflowModule, ISourceModuleWorkflow
	{
		private FastTable _source;
		private IEtlForm _TCForm;
		/// <summary>
		/// Set only by Run; Cancel uses it to stop a transformation still in progress.
		/// </summary>
		private ETLEngine _ETlEngine;

		/// <summary>
		/// source data table for the module
		/// </summary>
		public FastTable Source
		{
			get => _source;
			set
			{
				if (! ReferenceEquals(_source, value))
				{
					_source = value;
				}
			}
		}

		public override IList<FastTable> Outputs
		{
			get
			{
				if (_outputs.Count == 0) 
				{
					lock (_outputLock)
					{
						if (_outputs.Count == 0) 
						{
							if (Module != null && Module.Data != null)
							{
								_outputs.Add(Module.Data);
							}

							else
							{
								// Nothing is added here, so the list stays empty and the next read
								// of Outputs repeats the check.
								IsOutputPrepared = false;
							}

						}
					}
				}
				
				return _outputs;
			}
		}

		public WorkflowETL(string workflowPath, bool loadExisting, IModuleFactory moduleFactory) : base(workflowPath, loadExisting, moduleFactory)
		{
			_baseProjectName = "ETLProject";
			_projectExtension = ".tct";
		}

		public override IList<ReportTypeEnum> SupportedReports()
		{
			return new List<ReportTypeEnum> { ReportTypeEnum.TeamcopeSQLReport, ReportTypeEnum.TeamcoperFileReport, ReportTypeEnum.TeamcopePipeline };
		}

		public override void Run()
		{ 
			try
			{
				IsManualRun = true;
				if (Source != null) 
				{
					_ETlEngine = _TCForm.UpdateETLSource(Source);
				}
				else
				{
					// Without a source there is nothing to transform, so the step is marked idle
					// instead of failing.
					IsManualRun = IsRunning = false;
				}
			}
			catch (Exception ex)
			{
				IsManualRun = IsRunning = false;
				Error = new WorkflowException("T&C run error", "T&C Error",ex);
				throw Error as WorkflowException;
			}
		}

		public override void Cancel()
		{
			if (_ETlEngine != null && _ETlEngine.Processing)
			{
				_ETlEngine.Cancel();
			}
			// The flags are reset whether or not an engine was processing, so a cancel before any
			// Run also leaves the step idle.
			IsManualRun = IsRunning = false;
		}

		protected override void CreateModule()
		{
			Module = _TCForm = _moduleFactory.GetModule(ModuleEnum.DataCleansing) as IEtlForm;
			// The handler is attached once the form exists; rule edits then prompt the user
			// through workflow notifications.
			_TCForm.RulesUpdated += RulesUpdated_Handler;
		}

		protected override void AfterFormLoad()
		{
			//turn off toolbar items
			HideWizardBarToolbarItems("WizardBarTransformCleanse/0", "TransformAndCleanse", "SQLTnCMenu", "ExportTnCMenu", "LocalStorageTnCMenu", "PublishTnCMenu", "PublishFileTnCMenu", "AutomateTnCMenu", "AddToProjectTnCMenu");
		}

		private void RulesUpdated_Handler(object sender, EventArgs e)
		{
			// First-N-rows sampling gets the Notify_NotSaveDataCard type and a prompt about the
			// steps; any other sample type gets plain Notify and a prompt about all data.
			if (_TCForm.InitialProfilingOptions.SampleType == Quest.FastETL.Profiling.ProfilingSampleType.FirstNRows)
			{
				SendNotification(new WorkflowNotification("Do you want to refresh your Transformation & Cleanse steps now?", "Refresh T&C steps", "", NotificationSeverityEnum.Medium, NotificationTypeEnum.Notify_NotSaveDataCard), null);
			}
			else
			{
				SendNotification(new WorkflowNotification("Do you want to refresh Transformation & Cleanse on all data?", "Refresh all data", "", NotificationSeverityEnum.Medium, NotificationTypeEnum.Notify), null);
			}
		}

	}
}
