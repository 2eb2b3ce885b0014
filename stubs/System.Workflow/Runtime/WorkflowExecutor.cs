// Stand-in for System.Workflow.Runtime (WF3, not served): runs one workflow instance's work items in order through the scheduler service.
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Hosting;

namespace System.Workflow.Runtime
{
	internal sealed class WorkflowExecutor : IServiceProvider
	{
		private readonly Queue<Action> pending = new Queue<Action>();
		private bool scheduled;
		private bool finished;

		internal WorkflowExecutor(WorkflowRuntime runtime, Activity root, Guid instanceId)
		{
			Runtime = runtime;
			Root = root;
			InstanceId = instanceId;
			QueuingService = new WorkflowQueuingService(this);
			Instance = new WorkflowInstance(this);
			root.executor = this;
		}

		internal WorkflowRuntime Runtime { get; private set; }
		internal Activity Root { get; private set; }
		internal Guid InstanceId { get; private set; }
		internal WorkflowQueuingService QueuingService { get; private set; }
		internal WorkflowInstance Instance { get; private set; }

		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(WorkflowQueuingService))
				return QueuingService;
			if (serviceType == typeof(WorkflowRuntime))
				return Runtime;
			return Runtime.GetService(serviceType);
		}

		internal void Start()
		{
			Root.Initialize(this);
			Schedule(Root);
		}

		internal void Post(Action action)
		{
			lock (pending)
			{
				if (finished)
					return;
				pending.Enqueue(action);
				if (scheduled)
					return;
				scheduled = true;
			}
			Runtime.Scheduler.ScheduleInternal(RunPending, InstanceId);
		}

		private void RunPending(object state)
		{
			while (true)
			{
				Action next;
				lock (pending)
				{
					if (pending.Count == 0 || finished)
					{
						scheduled = false;
						return;
					}
					next = pending.Dequeue();
				}
				try
				{
					next();
				}
				catch (Exception ex)
				{
					// Any exception from a work item terminates the whole instance in this stub.
					// WF3 instead faults the throwing activity and passes the exception up its
					// parent chain to fault handlers, and terminates the instance only when none
					// handles it.
					Terminate(ex);
				}
			}
		}

		internal void Schedule(Activity activity)
		{
			Post(() =>
			{
				activity.ExecutionStatus = ActivityExecutionStatus.Executing;
				ActivityExecutionStatus status = activity.Execute(new ActivityExecutionContext(activity, this));
				if (status == ActivityExecutionStatus.Closed && activity.ExecutionStatus != ActivityExecutionStatus.Closed)
					Close(activity, ActivityExecutionResult.Succeeded);
			});
		}

		internal void Close(Activity activity, ActivityExecutionResult result)
		{
			if (activity.ExecutionStatus == ActivityExecutionStatus.Closed)
				return;
			activity.ExecutionStatus = ActivityExecutionStatus.Closed;
			activity.ExecutionResult = result;
			activity.OnClosed();
			if (activity == Root)
				Complete();
		}

		internal void EnqueueItem(IComparable queueName, object item)
		{
			Post(() => QueuingService.GetWorkflowQueue(queueName).EnqueueInternal(item));
		}

		internal void RaiseQueueItemAvailable(WorkflowQueue queue, Delegate handler)
		{
			Activity target = handler.Target as Activity ?? Root;
			InvokeHandler(handler, new ActivityExecutionContext(target, this), new QueueEventArgs(queue.QueueName));
		}

		/// <summary>Calls a handler of any delegate type, letting its own exception through unwrapped.</summary>
		internal static void InvokeHandler(Delegate handler, object sender, EventArgs e)
		{
			try
			{
				handler.DynamicInvoke(sender, e);
			}
			catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
		}

		private void Complete()
		{
			lock (pending) { finished = true; }
			try { Root.Uninitialize(this); } catch { }
			Runtime.OnCompleted(this);
		}

		internal void Terminate(Exception ex)
		{
			lock (pending)
			{
				if (finished)
					return;
				finished = true;
				pending.Clear();
			}
			Runtime.OnTerminated(this, ex);
		}
	}
}
