/*
 * Defines a workflow activity that runs a schema compare project and publishes the results:
 * optional summary and detail reports, one synchronization script per target and, on request,
 * execution of those scripts. The comparison engine lives in a separately loaded plugin assembly.
 * The nested Engine class binds the plugin's constructor, properties and methods by reflection
 * once, in its static constructor, and forwards each call to them. Execute runs the steps in
 * order: compare, reports, scripts, execution. It stores the produced report paths in fields that
 * Items later offers as attachments. Path properties are stored in relative form and are expanded,
 * after bind variable substitution, only when the activity runs.
 */
using DevExpress.XtraReports.UI;
using Quest.Toad.ActionManagement;
using Quest.Toad.Automation;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Processing.Callbacks;
using Quest.Toad.UI;
using Quest.Toad.Util;
using Quest.Toad.Workflow.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Windows.Forms;
using Quest.Toad.Map;

namespace Quest.Toad.Workflow.Activities
{
	[ToolboxBitmap(typeof(SchemaCompareActivity), "SchemaCompare.SchemaCompareActivityImage.png")]
	[ToolboxCaption(typeof(SchemaCompareActivity), "Compare Schema")]
	[InstanceNameBase("Compare_Schema_")]
	[Description("Execute a Toad Schema Compare project file and publish output file (report)")]
	[ActivityValidator(typeof(SchemaCompareActivityValidator))]
	[Designer(typeof(SchemaCompareActivityDesigner))]
	[SnippetAttribute(typeof(SchemaCompareActivitySnippet))]
	[System.ComponentModel.ToolboxItem(typeof(DatabaseToolBoxItem))]
	[ToolBoxOrder(12)]
	public sealed class SchemaCompareActivity : BaseActivity, IAttachment, IBackgroundTaskExtended
	{
		private string _projectFileName = string.Empty;
		private string _summaryReportFileName = string.Empty;
		private string _detailReportFileName = string.Empty;
		private string _syncScriptDirectory = string.Empty;
		private string _suffix = string.Empty;
		/// <summary>
		/// Overwrite defaults to true, so existing report and script files are replaced unless the
		/// user turns it off.
		/// </summary>
		private bool _overwrite = true;
		/// <summary>
		/// These hold the paths actually written by the last run. They stay null until an export
		/// succeeds, and Items prefers them over the configured names.
		/// </summary>
		private string _summaryReportResultFileName;
		private string _detailReportResultFileName;
		private bool _executeSyncScript;

		/// <summary>
		/// Created at the start of Execute and disposed in its finally block, so it exists only
		/// while a run is in progress.
		/// </summary>
		private BackgroundProcess _process;

		/// <summary>
		/// Runs the schema comparison and publishes its reports and synchronization scripts.
		/// </summary>
		/// <param name="executionContext">Context of <see cref="T:System.Workflow.ComponentModel.Activity" /> execution</param>
		/// <returns></returns>
		protected override System.Workflow.ComponentModel.ActivityExecutionStatus Execute(System.Workflow.ComponentModel.ActivityExecutionContext executionContext)
		{
			// In batch mode the activity's type name is recorded as an automation entry before any
			// work starts.
			if (Global.BatchMode)
			{
				ActionInvoker.AppendLogEntry($"Automation.{executionContext.Activity.GetType().Name}");
			}
			_process = new BackgroundProcess(this);

			ToadWorkflowService service = executionContext.GetService<ToadWorkflowService>();
			CallBack callBack = new CallBack();
			CallBack callBackSync = new CallBack();
			CallBack executeSyncCallback = new CallBack();
			// Clearing the previous run's results keeps Items from offering stale files if this
			// run fails before exporting anything.
			_summaryReportResultFileName = null;
			_detailReportResultFileName = null;

			try
			{
				// The stored project path is relative and may contain bind variables, so it is
				// substituted and expanded to a full path before the engine opens it.
				string projectFileName = ToadFile.GenerateFullPath(BindVariableCheck.SubstituteVarsAndCheck(this, ProjectFileName, false));

				// The first use of Engine runs its static constructor. If the plugin is missing,
				// that raises a TypeInitializationException, which the catch below passes to
				// HandleException.
				var engine = new Engine(projectFileName);
				var targets = Engine.GetTargets(projectFileName);
				// A project with zero targets is rejected before any comparison runs.
				if (targets.Count < 1)
				{
					throw new System.Exception(Global.GetString("{0} doesn't define any targets.", projectFileName));
				}

				//Toad for SQL Server can have sync script for one server/db target only. Prevent multiples etc.
				if (targets.Count > 1 && !MapValidation.CurrToadOptions.SqlServerXpertTunig)
				{
					// More than one target is accepted only when the tuning option in the current
					// options is set; otherwise the project must have exactly one target.
					throw new System.Exception(Global.GetString("{0} defines more than one target. Schema comparison between one source and multiple targets is only supported in Toad for SQL Server Xpert edition.", projectFileName));
				}

				// The reports, the difference check and script generation below are all requested
				// after this call, on the same engine instance.
				engine.Compare(callBack);

				// Each report is produced only when its file name is configured. A null report
				// from the engine is skipped without a message, and the report object is disposed
				// once exported.
				if (!string.IsNullOrEmpty(SummaryReportFileName))
				{
					using (XtraReport summaryReport = engine.GetSummaryReport())
					{
						if (summaryReport != null)
						{
							_summaryReportResultFileName = this.ExportReport(summaryReport, SummaryReportFileName,
								Suffix, Overwrite, service, Global.GetString("Schema Compare summary report"));
						}
					}
				}

				if (!string.IsNullOrEmpty(DetailReportFileName))
				{
					using (XtraReport detailReport = engine.GetDetailReport())
					{
						if (detailReport != null)
						{
							_detailReportResultFileName = this.ExportReport(detailReport, DetailReportFileName,
									Suffix, Overwrite, service, Global.GetString("Schema Compare detail report"));
						}
					}
				}

				// Scripts are considered only when differences exist. Otherwise the else branch
				// just logs that nothing was produced, once for each output that was configured.
				if (engine.HasDifferences)
				{
					if (!string.IsNullOrEmpty(SyncScriptDirectory))
					{
						string syncScriptDirectoryFileName = ToadFile.GenerateFullPath(BindVariableCheck.SubstituteVarsAndCheck(this, SyncScriptDirectory, false));
						List<string> filePaths = new List<string>();
						foreach (var target in targets)
						{
							// Server and database names come from GetTargets with invalid file
							// name characters already replaced, for example server "srv\inst" and
							// database "hr" give "SyncScript_srv_inst_hr" before the suffix and
							// ".sql" are appended.
							string suffixBasedFileName = Path.Combine(syncScriptDirectoryFileName, $"SyncScript_{target.Server}_{target.Database}");
							suffixBasedFileName = BindVariableCheck.GenerateSuffixBasedFileName(this, suffixBasedFileName, Suffix) + ".sql";

							// Every target's file is checked before generation starts, so a single
							// existing file with Overwrite off aborts before any script is
							// written.
							if (File.Exists(suffixBasedFileName))
							{
								if (Overwrite)
								{
									File.Delete(suffixBasedFileName);
								}
								else
								{
									throw new System.Exception(Global.GetString("File {0} exists and Overwrite is not checked. Cannot generate synchronization script.", suffixBasedFileName));
								}
							}
							filePaths.Add(suffixBasedFileName);
						}
						List<string> generated = new List<string>();
						if (filePaths.Count > 0)
						{
							// The engine returns the paths it wrote. Each path gets a log entry
							// with a link, and the number of paths decides whether execution runs
							// and how its message reads.
							generated.AddRange(engine.GenerateSyncScript(callBackSync, filePaths));
							foreach (string fileName in generated)
							{
								service.LogMessage(
									487,
									Global.GetString("Schema Compare synchronization script generated, click <link> to view file."),
									Path.GetFileName(fileName),
									fileName,
									ToadWorkflowService.OpenFile);
							}
						}
						else
						{
							service.LogMessage(199, Global.GetString("No synchronization scripts were generated."));
						}
						if (generated.Count > 0 && ExecuteSyncScript)
						{
							service.LogMessage(487, Global.GetString("Executing synchronization script"));
							//Finally execute sync script, if needed
							try
							{
								// Stop-on-error is true only when the activity's OnError setting
								// is Stop.
								engine.ExecuteSyncScript(executeSyncCallback, OnError == ErrorAction.Stop);
								// The two placeholders choose singular or plural: one script gives
								// "Synchronization script was executed successfully.", and three
								// give "Synchronization scripts were executed successfully."
								service.LogMessage(
									487,
									Global.GetString("Synchronization script{0} w{1} executed successfully.",
									generated.Count == 1 ? string.Empty : "s",
									generated.Count == 1 ? "as" : "ere"));
							}
							catch (System.Exception ex)
							{
								// Rewrapped as an ApplicationException with the same message and
								// the original as inner exception. The outer catch then hands it
								// to HandleException like any other failure.
								throw new ApplicationException(ex.Message, ex);
							}
						}
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(DetailReportFileName))
					{
						service.LogMessage(
							487,
							Global.GetString("No difference found and no detail report generated."));
					}
					if (!string.IsNullOrEmpty(_syncScriptDirectory))
					{
						service.LogMessage(
							487,
							Global.GetString("No difference found and no synchronization script(s) generated."));
					}
				}
			}
			catch (System.Exception exc)
			{
				// Failures from this run end here, including a missing plugin, a target check or
				// an existing file. After this the method still returns Closed.
				this.HandleException(exc, service);
			}
			finally
			{
				if (_process != null)
				{
					_process.Dispose();
					_process = null;
				}
			}

			return ActivityExecutionStatus.Closed;
		}

		/// <summary>
		/// Gets type of <see cref="T:Quest.Toad.Workflow.Activities.SchemaCompareActivitySnippet" /> which represents snippet for this activity.
		/// </summary>
		public override System.Type SnippetType()
		{
			return typeof(SchemaCompareActivitySnippet);
		}

		/// <summary>
		/// Path to Schema Compare project file
		/// </summary>
		[Description("Please specify Schema Compare project file")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DisplayName("Schema Compare Project")]
		[PropertyOrder(1)]
		[Editor(typeof(SchemaCompareProjectPropertyEditor), typeof(UITypeEditor))]
		[Category("Comparing")]
		public string ProjectFileName
		{
			get
			{
				return this._projectFileName;
			}
			set
			{
				// The value is kept in relative form; Execute expands it back to a full path after
				// substituting variables.
				this._projectFileName = ToadFile.GenerateRelativePath(value);
			}
		}


		/// <summary>
		/// Full path of output file (report).
		/// </summary>
		[Description("Please specify result file name")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DisplayName("Save Report As")]
		[PropertyOrder(2)]
		[Editor(typeof(SelectFileEditor), typeof(UITypeEditor))]
		[Category("Comparing")]
		public string SummaryReportFileName
		{
			get
			{
				return this._summaryReportFileName;
			}
			set
			{
				// Stored relative, like the project path, and expanded again by ExportReport at
				// run time.
				this._summaryReportFileName = ToadFile.GenerateRelativePath(value);
			}
		}

		/// <summary>
		/// Suffix for output file
		/// </summary>
		[Description("Please specify file suffix. Suffix is used to generate unique name")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[PropertyOrder(3)]
		[DisplayName("Suffix")]
		[Browsable(true)]
		[Editor(typeof(SuffixPropertyEditor), typeof(UITypeEditor))]
		[Category("Comparing")]
		public string Suffix
		{
			get
			{
				return _suffix;
			}
			set
			{
				_suffix = value;
			}
		}

		/// <summary>
		/// True if destination file can be overwritten; otherwise, False
		/// </summary>
		[Description("True if destination file can be overwritten; otherwise, False")]
		[Browsable(true)]
		[DisplayName("Overwrite?")]
		[PropertyOrder(4)]
		[Category("Comparing")]
		public bool Overwrite
		{
			get
			{
				return _overwrite;
			}
			set
			{
				_overwrite = value;
			}
		}

		[Description("Please specify compare detail files folder")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DisplayName("Save Detail Report As")]
		[PropertyOrder(5)]
		[Editor(typeof(SelectFileEditor), typeof(UITypeEditor))]
		[Category("Comparing")]
		public string DetailReportFileName
		{
			get
			{
				return this._detailReportFileName;
			}
			set
			{
				// Stored relative; this name is used both for export and for the attachment list
				// in Items.
				this._detailReportFileName = ToadFile.GenerateRelativePath(value);
			}
		}

		[Description("Please specify Synchronization script directory")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DisplayName("Synchronization directory")]
		[PropertyOrder(6)]
		[Editor(typeof(SchemaSynchronizationScriptPropertyEditor), typeof(UITypeEditor))]
		[Category("Synchronization")]
		public string SyncScriptDirectory
		{
			get
			{
				return this._syncScriptDirectory;
			}
			set
			{
				// Stored relative; Execute substitutes variables and expands it before building
				// the script file names inside it.
				this._syncScriptDirectory = ToadFile.GenerateRelativePath(value);
			}
		}

		/// <summary>
		/// True if you want to execute Synchronization scripts immediately; otherwise, false
		/// </summary>
		[Description("True if you want to execute Synchronization scripts immediately; otherwise, false")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DisplayName("Execute script?")]
		[PropertyOrder(8)]
		[Category("Synchronization")]
		public bool ExecuteSyncScript
		{
			get
			{
				return this._executeSyncScript;
			}
			set
			{
				this._executeSyncScript = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string ComparisonFriendlyName
		{
			// Resolves through the plugin on every read, so the activity designer's caption causes
			// the plugin assembly to load.
			get { return Engine.GetFriendlyName(ProjectFileName); }
		}

		#region IAttachment
		public override List<FileDescription> Items
		{
			get
			{
				// Only the summary and detail reports are listed; synchronization scripts are
				// never attachments.
				var itemsList = new List<FileDescription>();
				AddAttachment(itemsList, this.SummaryReportFileName, _summaryReportResultFileName);
				AddAttachment(itemsList, this.DetailReportFileName, _detailReportResultFileName);

				return itemsList;
			}
		}

		/// <summary>
		/// A report with no configured name adds nothing, so the list may hold zero, one or two
		/// entries.
		/// </summary>
		private void AddAttachment(ICollection<FileDescription> items, string fileName, string resultFileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return;
			}

			// FileName prefers the path written by the last run. For activity "Compare_Schema_1"
			// with configured "reports\sum.pdf", the description is "Compare_Schema_1: sum.pdf".
			FileDescription file = new FileDescription
			{
				FileName = resultFileName ?? fileName,
				Description = GetAttachmentDescription(Path.GetFileName(fileName))
			};
			items.Add(file);
		}

		private string GetAttachmentDescription(string attachmentName)
		{
			return Name + ": " + attachmentName;
		}
		#endregion

		#region IBackGroundTask

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool DisposeOnFinished { get { return true; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Visible { get { return true; } }

		public sealed class AutomationTargetInfo
		{
			public string Server { get; set; }
			public string Database { get; set; }
		}

		/// <summary>
		/// Wraps one plugin engine object and forwards calls to it through the reflected members;
		/// callers never see the plugin's own types.
		/// </summary>
		public sealed class Engine
		{
			private const string DllName = "Quest.Schema.Common.ComparePlugin.dll";

			private static readonly ConstructorInfo EngineTypeConstructor;

			private static readonly PropertyInfo hasDifferencesProperty;
			private static readonly PropertyInfo friendlyNameProperty;

			private static readonly MethodInfo getTargets;
			private static readonly MethodInfo configureMethod;
			private static readonly MethodInfo compareMethod;
			private static readonly MethodInfo generateSyncScriptMethod;
			private static readonly MethodInfo executeSyncScriptMethod;
			private static readonly MethodInfo getFriendlyNameMethod;

			private static readonly MethodInfo getSummaryReportMethod;
			private static readonly MethodInfo getDetailReportMethod;

			private readonly object _engine;

			static Engine()
			{
				// A null assembly aborts type initialization, so every later use of Engine fails
				// with the same exception.
				Assembly assembly = Global.AssemblyLoader.GetAssembly(DllName, true);

				if (assembly == null)
				{
					throw new FileNotFoundException("Schema Compare module not found", DllName);
				}

				// Members are looked up by name. A member the plugin lacks leaves its field null
				// and fails only when the matching wrapper is called.
				Type type = assembly.GetType("Quest.Schema.Common.ComparePlugin.Compare.AutomationEngine");
				EngineTypeConstructor = type.GetConstructor(new[] { typeof(string) });

				friendlyNameProperty = type.GetProperty("FriendlyName");
				hasDifferencesProperty = type.GetProperty("HasDifferences");

				getTargets = type.GetMethod("GetTargets");
				configureMethod = type.GetMethod("Configure");
				compareMethod = type.GetMethod("Compare");
				// The parameter types select the overload that takes a callback and a list of file
				// paths.
				generateSyncScriptMethod = type.GetMethod("GenerateSyncScript",
					new[] { typeof(ICallBack), typeof(List<string>) });
				executeSyncScriptMethod = type.GetMethod("ExecuteSyncScript");
				getFriendlyNameMethod = type.GetMethod("GetFriendlyName", new[] { typeof(string) });

				getSummaryReportMethod = type.GetMethod("GetSummaryReport");
				getDetailReportMethod = type.GetMethod("GetDetailReport");
			}

			public static List<AutomationTargetInfo> GetTargets(string path)
			{
				var targets = new List<AutomationTargetInfo>();
				// Invoked as a static method. A result that is not an IList is treated as no
				// targets and gives an empty list.
				var rawTargets = getTargets.Invoke(null, new object[] { path }) as IList;
				if (rawTargets == null)
				{
					return targets;
				}
				foreach (var target in rawTargets)
				{
					AutomationTargetInfo info = new AutomationTargetInfo();
					string server = string.Empty;
					var property = target.GetType().GetProperty("Server");
					if (property != null)
					{
						server = (string)property.GetValue(target, null);
						// Each pass replaces every occurrence of the first invalid character
						// found, for example "a:b:c" becomes "a_b_c" in one pass, and the loop
						// repeats until none are left.
						while (server.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
						{
							int index = server.IndexOfAny(Path.GetInvalidFileNameChars());
							server = server.Replace(server[index], '_');
						}
					}
					info.Server = server;
					server = string.Empty;
					property = target.GetType().GetProperty("Database");
					if (property != null)
					{
						server = (string)property.GetValue(target, null);
						while (server.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
						{
							int index = server.IndexOfAny(Path.GetInvalidFileNameChars());
							server = server.Replace(server[index], '_');
						}
					}
					info.Database = server;
					targets.Add(info);
				}
				return targets;
			}

			public static void Configure(string filePath, Control parent, Action<bool> onFinished)
			{
				// Forwards to the plugin's static Configure; the callback receives its boolean
				// result when it finishes.
				configureMethod.Invoke(null, new object[] { filePath, parent, onFinished });
			}

			public static string GetFriendlyName(string filePath)
			{
				return (string)getFriendlyNameMethod.Invoke(null, new object[] { filePath });
			}

			public Engine(string path)
			{
				// Creates the plugin's engine from the project path; every instance member below
				// operates on this object.
				_engine = EngineTypeConstructor.Invoke(new object[] { path });
			}

			public bool HasDifferences
			{
				get
				{
					return (bool)hasDifferencesProperty.GetValue(_engine, new object[0]);
				}
			}

			public string FriendlyName
			{
				get
				{
					return (string)friendlyNameProperty.GetValue(_engine, new object[0]);
				}
			}


			public void Compare(ICallBack callback)
			{
				compareMethod.Invoke(_engine, new object[] { callback });
			}

			public List<string> GenerateSyncScript(ICallBack callback, List<string> filePaths)
			{
				return (List<string>)generateSyncScriptMethod.Invoke(_engine, new object[] { callback, filePaths });
			}

			public void ExecuteSyncScript(ICallBack callback, bool stopOnError)
			{
				executeSyncScriptMethod.Invoke(_engine, new object[] { callback, stopOnError });
			}

			public XtraReport GetSummaryReport()
			{
				return (XtraReport)getSummaryReportMethod.Invoke(_engine, new object[0]);
			}

			public XtraReport GetDetailReport()
			{
				return (XtraReport)getDetailReportMethod.Invoke(_engine, new object[0]);
			}
		}
		#endregion

		#region IBackgroundTask
		/// <summary>
		/// Exposes the activity's own description as the background task text.
		/// </summary>
		string IBackgroundTask.Description { get { return base.Description; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string FileName { get { return string.Empty; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool CanClicked { get { return true; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public void TaskClicked()
		{
			// Clicking the task goes through Cancel, so it only shows the warning.
			Cancel();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool CanCancel { get { return true; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int TotalSteps { get { return 0; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Processing { get { return true; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int FinishedSteps { get { return 0; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public void Cancel()
		{
			// Cancellation just displays a warning; the running comparison continues.
			ConfirmationForm.Show(SystemIcons.Warning, Global.GetString("Schema Compare activity cannot be cancelled."));
		}

		#endregion

	}
}
