// Stand-in for System.Workflow.Runtime (WF3, not served): named workflow queues that activities wait on.
using System;
using System.Collections.Generic;

namespace System.Workflow.Runtime
{
	public class WorkflowQueuingService
	{
		private readonly Dictionary<IComparable, WorkflowQueue> queues = new Dictionary<IComparable, WorkflowQueue>();
		private readonly WorkflowExecutor executor;

		internal WorkflowQueuingService(WorkflowExecutor executor)
		{
			this.executor = executor;
		}

		/// <summary>
		/// The transactional argument is ignored here, while WF3 uses it to make the queue's items
		/// take part in the workflow's transaction.
		/// </summary>
		public WorkflowQueue CreateWorkflowQueue(IComparable queueName, bool transactional)
		{
			lock (queues)
			{
				if (queues.ContainsKey(queueName))
					throw new InvalidOperationException("The workflow queue '" + queueName + "' already exists.");
				WorkflowQueue q = new WorkflowQueue(this, executor, queueName);
				queues[queueName] = q;
				return q;
			}
		}

		public WorkflowQueue GetWorkflowQueue(IComparable queueName)
		{
			lock (queues)
			{
				WorkflowQueue q;
				if (queueName != null && queues.TryGetValue(queueName, out q))
					return q;
			}
			throw new InvalidOperationException("The workflow queue '" + queueName + "' does not exist.");
		}

		public bool Exists(IComparable queueName)
		{
			lock (queues)
			{
				return queueName != null && queues.ContainsKey(queueName);
			}
		}

		public void DeleteWorkflowQueue(IComparable queueName)
		{
			lock (queues)
			{
				if (!queues.Remove(queueName))
					throw new InvalidOperationException("The workflow queue '" + queueName + "' does not exist.");
			}
		}
	}

	public class WorkflowQueue
	{
		private readonly Queue<object> items = new Queue<object>();
		private readonly WorkflowExecutor executor;

		internal WorkflowQueue(WorkflowQueuingService service, WorkflowExecutor executor, IComparable queueName)
		{
			QueuingService = service;
			this.executor = executor;
			QueueName = queueName;
			Enabled = true;
		}

		public IComparable QueueName { get; private set; }
		public WorkflowQueuingService QueuingService { get; private set; }
		public bool Enabled { get; set; }
		public int Count { get { lock (items) return items.Count; } }

		/// <summary>Raised on the workflow thread when an item arrives; the sender is the listening activity's execution context.</summary>
		public event EventHandler<QueueEventArgs> QueueItemAvailable;
		public event EventHandler<QueueEventArgs> QueueItemArrived;

		public object Dequeue()
		{
			lock (items)
			{
				if (items.Count == 0)
					throw new InvalidOperationException("The workflow queue '" + QueueName + "' is empty.");
				return items.Dequeue();
			}
		}

		public object Peek()
		{
			lock (items)
			{
				if (items.Count == 0)
					throw new InvalidOperationException("The workflow queue '" + QueueName + "' is empty.");
				return items.Peek();
			}
		}

		internal void EnqueueInternal(object item)
		{
			lock (items) { items.Enqueue(item); }
			if (QueueItemArrived != null)
				foreach (Delegate d in QueueItemArrived.GetInvocationList())
					executor.RaiseQueueItemAvailable(this, d);
			if (QueueItemAvailable != null)
				foreach (Delegate d in QueueItemAvailable.GetInvocationList())
					executor.RaiseQueueItemAvailable(this, d);
		}
	}

	public class QueueEventArgs : EventArgs
	{
		internal QueueEventArgs(IComparable queueName) { QueueName = queueName; }
		public IComparable QueueName { get; private set; }
	}
}
