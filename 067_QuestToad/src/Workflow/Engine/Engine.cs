/*
 * Deserializes a xoml file with WorkflowMarkupSerializer and runs the validators registered for
 * the root activity's type. It creates and starts a workflow instance only when no errors were
 * collected. Run raises BuildStarted and then either BuildFailed or BuildCompleted synchronously;
 * Complete comes later from the runtime's completed or terminated callbacks. The instance field
 * marks a run in progress: Run sets it, and Cancel, completion and termination clear it.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Xml;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using Quest.Toad.SupportBundle;

namespace Quest.Toad.Workflow
{
	/// <summary>
	/// Builds an automation script (xoml) into its activity tree, checks it with the activities'
	/// validators and runs it in the workflow runtime, reporting each stage through its events.
	/// </summary>
	public class Engine
	{
		public const string CancelMessage = "User requested Cancel";

		public delegate void EngineMessageDelegate(EngineEventArgs e);

		public event EngineMessageDelegate Complete;
		public event EngineMessageDelegate BuildStarted;
		public event EngineMessageDelegate BuildFailed;
		public event EngineMessageDelegate BuildCompleted;

		private WorkflowRuntime runtime;
		private WorkflowInstance instance;

		public WorkflowRuntime Runtime
		{
			get
			{
				// Created on first use with both handlers attached once; later reads return the
				// same runtime, which keeps its services between runs.
				if (runtime == null)
				{
					runtime = new WorkflowRuntime();
					runtime.WorkflowCompleted += Runtime_WorkflowCompleted;
					runtime.WorkflowTerminated += Runtime_WorkflowTerminated;
				}
				return runtime;
			}
		}

		public bool IsRunning
		{
			get { return instance != null; }
		}

		/// <summary>
		/// Builds and starts the script; the run goes on in the runtime and ends with Complete, or
		/// with BuildFailed when the script does not build.
		/// </summary>
		public void Run(string xomlFile, params WorkflowService[] services)
		{
			// Services from an earlier Run are removed before the new ones are added, so each run
			// sees only the services passed to it.
			foreach (WorkflowService old in Runtime.GetAllServices<WorkflowService>())
			{
				Runtime.RemoveService(old);
			}
			foreach (WorkflowService service in services)
			{
				Runtime.AddService(service);
			}

			OnMessage(BuildStarted, new EngineEventArgs("Building " + Path.GetFileName(xomlFile)));

			// Collects errors and warnings together. HasErrors ignores warnings, so a result with
			// one warning and no errors still raises BuildCompleted, carrying that warning.
			WorkflowCompilerResults results = new WorkflowCompilerResults(new TempFileCollection());
			Activity root = null;
			try
			{
				using (XmlReader reader = XmlReader.Create(xomlFile))
				{
					root = new WorkflowMarkupSerializer().Deserialize(reader) as Activity;
				}
				// The as-cast yields null when the markup's root object is not an Activity, and
				// that case is reported as WF1.
				if (root == null)
				{
					results.Errors.Add(new CompilerError(xomlFile, 0, 0, "WF1", "The file holds no workflow."));
				}
				else
				{
					ValidationManager manager = new ValidationManager(Runtime);
					foreach (Validator validator in manager.GetValidators(root.GetType()))
					{
						foreach (ValidationError error in validator.Validate(manager, root))
						{
							CompilerError ce = new CompilerError(xomlFile, 0, 0, "WF" + error.ErrorNumber, error.ErrorText);
							ce.IsWarning = error.IsWarning;
							results.Errors.Add(ce);
						}
					}
				}
			}
			catch (Exception ex)
			{
				DebugLogging.Debug("Engine.Run: ", "{0}", ex.ToString());
				// Any read, parse or validation exception becomes a single WF2 error with its
				// message; the full exception text goes only to the debug log.
				results.Errors.Add(new CompilerError(xomlFile, 0, 0, "WF2", ex.Message));
			}

			if (results.Errors.HasErrors)
			{
				OnMessage(BuildFailed, new CompilerResultEventArgs("Build failed", results));
				return;
			}
			OnMessage(BuildCompleted, new CompilerResultEventArgs("Build succeeded", results));

			instance = Runtime.CreateWorkflow(root, Guid.NewGuid());
			instance.Start();
		}

		public void Cancel()
		{
			WorkflowInstance current = instance;
			if (current != null)
			{
				// Cleared here, before Terminate, because the terminated handler returns early for
				// CancelMessage; a repeated Cancel then does nothing. Cancelling raises
				// BuildFailed, not Complete.
				instance = null;
				current.Terminate(CancelMessage);
				OnMessage(BuildFailed, new EngineEventArgs(CancelMessage));
			}
		}

		private void Runtime_WorkflowCompleted(object sender, WorkflowCompletedEventArgs e)
		{
			instance = null;
			ToadWorkflowService service = Runtime.GetService<ToadWorkflowService>();
			// Only a status still at Executing is changed, so a status already set during the run
			// is kept; an ErrorCount of 0 gives Succeeded, anything else CompletedWithErrors.
			if (service != null && service.ExecutionStatus == ExecuteStatus.Executing)
			{
				service.ExecutionStatus = service.ErrorCount == 0 ? ExecuteStatus.Succeeded : ExecuteStatus.CompletedWithErrors;
			}
			OnMessage(Complete, new EngineEventArgs("Completed"));
		}

		private void Runtime_WorkflowTerminated(object sender, WorkflowTerminatedEventArgs e)
		{
			// A termination carrying CancelMessage is left to Cancel, which has already cleared
			// instance and raised its event.
			if (e.Exception != null && e.Exception.Message == CancelMessage)
			{
				return;
			}
			instance = null;
			ToadWorkflowService service = Runtime.GetService<ToadWorkflowService>();
			if (service != null)
			{
				if (e.Exception != null)
				{
					service.LogError(e.Exception);
				}
				service.ExecutionStatus = ExecuteStatus.Failed;
			}
			OnMessage(Complete, new EngineEventArgs(e.Exception != null ? e.Exception.Message : "Terminated"));
		}

		private static void OnMessage(EngineMessageDelegate handler, EngineEventArgs e)
		{
			if (handler != null)
			{
				handler(e);
			}
		}
	}
}
