/*
 * Wraps a dimension-viewer form as a workflow step. Run hands the Source table to the form.
 * Reading Outputs then collects every container the form exposes as a table. The output list is
 * filled only while it is empty, with a check, a lock on _outputLock and a second check, so
 * concurrent readers don't add the tables twice. Both Run and Outputs depend on CreateModule
 * having set _dimForm. Failures inside the form while outputs are collected are stored in Error
 * with IsOutputPrepared cleared, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Gui.Module;
using Quest.Toad.Plugin;
using Quest.WorkflowInterface;
using Quest.Toad.LocalStorage;
using Quest.FastData;

namespace Quest.WorkflowEngine.Modules
{
	public class WorkflowDimensionViewer : BaseWorkflowModule, ISourceModuleWorkflow
	{
		private IDimensionViewerForm _dimForm;
		private FastTable _source;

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
				if (_outputs.Count == 0) // not thread safe
				{
					lock (_outputLock)
					{
						if (_outputs.Count == 0) // now it's thread safe
						{
							GetOutputFromDim();
						}
					}
				}
				return _outputs;
			}
		}

		public WorkflowDimensionViewer(string workflowPath, bool loadExisting, IModuleFactory moduleFactory) : base(workflowPath, loadExisting, moduleFactory)
		{
			_baseProjectName = "DimViewProject";
			_projectExtension = ".tdm";
		}

		public override IList<ReportTypeEnum> SupportedReports()
		{
			return new List<ReportTypeEnum>
			{
				ReportTypeEnum.DimensionalView
			};
		}

		public override void Run()
		{
			try
			{
				IsManualRun = true;
				_dimForm.LoadTableData(Source);
			}
			catch (Exception ex)
			{
				IsManualRun = IsRunning = false;
				Error = new WorkflowException(null, "Dim Error", ex);
				// Error is rethrown after the run flags are cleared, so the caller sees the
				// failure on a step that is no longer marked as running.
				throw Error as WorkflowException;
			}
		}

		protected override void CreateModule()
		{
			Module = _dimForm = _moduleFactory.GetModule(ModuleEnum.DimensionViewer) as IDimensionViewerForm;
		}

		public override void Load(string projectPath)
		{
			base.Load(projectPath);
			Plugin.MainForm.SetActiveForm(Module);
		}

		protected override void AfterFormLoad()
		{
			HideWizardBarToolbarItems("WizardBarDimensional/0", "ToolBarDimensional", "ToadDimTutorial", "ToadDimSaveProj", "ToadDimSave", "ToadDimPublish", "ToadDimPublishData", "ToadDimEditQuery", "ToadDimExportAllToExcel", "ToadDimLocalStorage");
		}

		private void GetOutputFromDim()
		{
			// A missing form is the one case that throws from output collection; all later
			// failures are caught below.
			if (_dimForm == null) { throw new ArgumentNullException(nameof(_dimForm)); }
			try
			{
				IList<FastTable> outputList = _dimForm.GetAllContainersAsTables();
				if (outputList.Count > 0)
				{
					// If the current Output_id matches no returned table, the first table is
					// selected. For example, tables with indexes 3 and 5 and Output_id 7 give
					// Output_id 3. An empty list leaves Output_id unchanged.
					if (! outputList.Any(t => t.TableIndex == this.Output_id))
						this.Output_id = outputList[0].TableIndex;
				}
					
				foreach (FastTable table in outputList)
				{
					_outputs.Add(table);
				}
			}
			catch (Exception ex)
			{
				Error = new WorkflowException("An error occurred in Dimensional View.", "Dimensional View error",ex);
				// The output list keeps whatever tables were added before the failure, and the
				// step is marked as not prepared.
				IsOutputPrepared = false;
			}

		}
	}
}
