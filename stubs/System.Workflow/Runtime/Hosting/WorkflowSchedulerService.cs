// Stand-in for System.Workflow.Runtime.Hosting (WF3, not served): runtime services and the scheduler that runs workflow work.
using System;
using System.Threading;

namespace System.Workflow.Runtime.Hosting
{
	public enum WorkflowRuntimeServiceState
	{
		Stopped = 0,
		Starting = 1,
		Started = 2,
		Stopping = 3
	}

	public abstract class WorkflowRuntimeService
	{
		protected WorkflowRuntime Runtime { get; private set; }

		protected WorkflowRuntimeServiceState State { get; private set; }

		internal WorkflowRuntimeServiceState StateInternal { get { return State; } }

		internal void SetRuntime(WorkflowRuntime runtime)
		{
			Runtime = runtime;
		}

		protected internal virtual void Start()
		{
			State = WorkflowRuntimeServiceState.Started;
			OnStarted();
		}

		protected internal virtual void Stop()
		{
			State = WorkflowRuntimeServiceState.Stopped;
			OnStopped();
		}

		protected virtual void OnStarted()
		{
		}

		protected virtual void OnStopped()
		{
		}

		protected void RaiseServicesExceptionNotHandledEvent(Exception exception, Guid instanceId)
		{
			if (Runtime != null)
				Runtime.OnServicesException(exception, instanceId);
		}
	}

	public abstract class WorkflowSchedulerService : WorkflowRuntimeService
	{
		protected internal abstract void Schedule(WaitCallback callback, Guid workflowInstanceId);

		protected internal abstract void Schedule(WaitCallback callback, Guid workflowInstanceId, DateTime whenUtc, Guid timerId);

		protected internal abstract void Cancel(Guid timerId);

		internal void ScheduleInternal(WaitCallback callback, Guid workflowInstanceId)
		{
			Schedule(callback, workflowInstanceId);
		}
	}

	/// <summary>Runs workflow work on thread-pool threads.</summary>
	public class DefaultWorkflowSchedulerService : WorkflowSchedulerService
	{
		protected internal override void Schedule(WaitCallback callback, Guid workflowInstanceId)
		{
			// Work is queued with no limit, where the WF default scheduler runs at most
			// MaxSimultaneousWorkflows at once.
			ThreadPool.QueueUserWorkItem(callback, workflowInstanceId);
		}

		protected internal override void Schedule(WaitCallback callback, Guid workflowInstanceId, DateTime whenUtc, Guid timerId)
		{
			TimeSpan delay = whenUtc - DateTime.UtcNow;
			if (delay < TimeSpan.Zero)
				delay = TimeSpan.Zero;
			Timer timer = null;
			timer = new Timer(s => { timer.Dispose(); callback(workflowInstanceId); }, null, delay, TimeSpan.FromMilliseconds(-1));
		}

		/// <summary>
		/// Cancel does nothing, so a scheduled timer still fires, unlike the WF default scheduler,
		/// which drops the timer.
		/// </summary>
		protected internal override void Cancel(Guid timerId)
		{
		}
	}
}
