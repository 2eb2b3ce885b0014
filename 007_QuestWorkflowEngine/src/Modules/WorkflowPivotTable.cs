/*
 * Wraps a pivot-grid form as a workflow step whose output is the form's Data table. It keeps an
 * HTML snapshot of the grid beside the project file as a preview. CreateModule shows that preview
 * if the file exists, then binds the connection and the DataChanged event. Run updates the pivot
 * from Source. The first run in preview mode does this in a background task that manages
 * IsRunning. CompleteEngine hides the preview before the base completion. Save may write the HTML
 * snapshot, and Clone copies it along with the project.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Quest.Toad.Plugin;
using Quest.Toad.Gui.Module;
using Quest.WorkflowInterface;
using System.IO;
using Quest.Toad.LocalStorage;
using Quest.FastData;

namespace Quest.WorkflowEngine.Modules
{
	public class WorkflowPivotTable : BaseWorkflowModule, ISourceModuleWorkflow
	{
		/// <summary>
		/// Source size in cells (rows times columns) above which Save writes the HTML snapshot even
		/// when data is included.
		/// </summary>
		private const int PREVIEW_THRESHOLD = 1_000_000;
		private FastTable _source;
		protected IPivotGridForm _pivotForm;
		/// <summary>
		/// Set on the first preview-mode run, so every later run updates the grid synchronously on
		/// the calling thread.
		/// </summary>
		private bool hidePreviewOnRun = false;

		/// <summary>
		/// source data table for the module
		/// </summary>
		public FastTable Source
		{
			get => _source;
			set
			{
				if ( !ReferenceEquals(_source, value))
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
							try
							{
								FastTable data = Module.Data;

								if (data != null) 
								{
									_outputs.Add(data);
								}
							}
							catch
							{
								// Any failure reading Data leaves the list empty and marks output
								// as not prepared; the next read retries.
								IsOutputPrepared = false;
							}
						}
					}
				}
				
				return _outputs;
			}
		}

		public WorkflowPivotTable(string workflowPath, bool loadExisting, IModuleFactory moduleFactory) : base(workflowPath, loadExisting, moduleFactory)
		{
			_baseProjectName = "PivotProject";
			_projectExtension = ".tpg";
		}

		public override IList<ReportTypeEnum> SupportedReports()
		{
			return new List<ReportTypeEnum>
			{
				ReportTypeEnum.TeamcopeSQLReport,
				ReportTypeEnum.TeamcopeWord, 
				ReportTypeEnum.TeamcoperFileReport,
				ReportTypeEnum.TeamcopePipeline
			};
		}

		public override void Run()
		{
			try
			{
				IsManualRun = true;
				IsOutputPrepared = false;
				if (_pivotForm.PreviewMode)
				{
					if (hidePreviewOnRun)
					{
						_pivotForm.UpdatePivotTable(Source);
					}
					else
					{
						hidePreviewOnRun = true;
						// IsRunning is set before the task starts, so the step reads as running
						// right away.
						IsRunning = true;
						// The first update leaves preview mode in the background; IsRunning stays
						// true until completion unless the update returns false or throws.
						Task.Run(() =>
						{
							try
							{
								if (!_pivotForm.UpdatePivotTable(Source))
								{
									IsRunning = false; //IMPORTANT
								}
							}
							catch (Exception ex)
							{
								Error = new WorkflowException("An error occurred in Pivot Grid", "Pivot Grid error", ex);
								// Errors in the background task are stored in Error and cannot be
								// rethrown to the caller of Run.
								IsRunning = false;
							}
						});
					}
				}
				else
				{
					_pivotForm.UpdatePivotTable(Source);
				}
				
			}
			catch (Exception ex)
			{
				Error = new WorkflowException("An error occurred in Pivot Grid","Pivot Grid error", ex );
				// Only synchronous failures reach here; the background branch handles its own
				// errors.
				throw Error as WorkflowException;
			}
		}

		protected override void CompleteEngine()
		{
			if (_pivotForm != null)
			{
				try
				{
					if (_pivotForm.DataSource != null)
					{
						// The preview is hidden only once the form has a data source; base
						// completion then runs within the same try.
						_pivotForm.HidePreview();
					}

					base.CompleteEngine();
				}
				catch (Exception ex)
				{
					// Failures here are recorded and not rethrown, so the caller of CompleteEngine
					// gets no exception.
					IsOutputPrepared = false;
					Error = new WorkflowException("An error occurred during converting pivot table to source for next step", "Pivot Grid error", ex);
				}
			}
		}

		protected override void CreateModule()
		{
			// Module and _pivotForm refer to the same form, so base-class code and this class act
			// on one instance.
			Module = _pivotForm = _moduleFactory.GetModule(ModuleEnum.Pivot) as IPivotGridForm;
			var htmlPath = Path.ChangeExtension(_projectPath, ".html");
			if(File.Exists(htmlPath))
				_pivotForm.ShowPreview(htmlPath);
			_pivotForm.Connection = Plugin.CurrentConnection;
			_pivotForm.DataChanged += PivotGrid_FieldAreaChanged;
			_pivotForm.PrepareUIForWorkbook();
		}

		public override void Clone(string newPath)
		{
			try
			{
				string html = Path.ChangeExtension(_projectPath, ".html");
				string htmlNew = Path.ChangeExtension(newPath, ".html");
				// File.Copy throws if there is no HTML file or the target already exists. The
				// empty catch ignores that, so the project itself is still cloned.
				File.Copy(html, htmlNew);
			}
			catch { }
			base.Clone(newPath);
		}

		protected override void CloseModule()
		{
			// Removes the handler added in CreateModule.
			_pivotForm.DataChanged -= PivotGrid_FieldAreaChanged;
		}

		private void PivotGrid_FieldAreaChanged(object sender, EventArgs e)
		{
			SendNotification(
				new WorkflowNotification("Do you want to refresh your pivot steps now?", "Refresh pivot steps", "", NotificationSeverityEnum.Medium, NotificationTypeEnum.Notify_NotSaveDataCard),
				null);
		}

		protected override void AfterFormLoad()
		{
			HideWizardBarToolbarItems("WizardBarPivotGrid/0", "PivotGrid", "ExportPivotGridToExcel", "PublishPivotGrid", "ExportPivotGridToLS", "ToadPivotEditQuery", "RefreshPivotGrid");
		}

		public override void Save(bool includeData)
		{
			base.Save(includeData);
			// The && binds tighter than ||, so the snapshot is written when data is excluded, or
			// when a source exceeds the threshold. For example, 200,000 rows times 10 columns is
			// 2,000,000 cells, which is over 1,000,000, so the snapshot is written even with data.
			if (!includeData || _source != null && _source.Rows.Count * _source.Columns.Count > PREVIEW_THRESHOLD)
			{
				string fileName = Path.ChangeExtension(_projectPath, ".html");

				try
				{
					// Export runs only for grids under 10,000 cells; for example, 50 columns times
					// 100 rows is 5,000 and is exported.
					if (_pivotForm.ColumnCount * _pivotForm.RowCount < 10000 )
					{
						_pivotForm.ExportDirect(Toad.Gui.Module.PivotGridExportEnum.Html, Path.ChangeExtension(_projectPath, ".html"));
						var fileInfo = new FileInfo(fileName);
						// Integer division: 10,000,999 bytes gives 10,000 and is kept, while
						// 10,001,000 bytes gives 10,001 and is deleted.
						if (fileInfo.Length / 1000 > 10_000)
						{
							File.Delete(fileName);
						}

					}
				}
				finally
				{
					// An empty HTML file is created whenever none exists, including when export
					// was skipped, deleted or threw. A later ShowPreview then finds a file.
					if ( !File.Exists(fileName))
					{
						using (var file = File.Create(fileName))
						{ }
					}
				}
			}

		}
	}

}
