// Stand-in for System.Workflow.Runtime (WF3, not served): the runtime that holds services and loaded instances.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Hosting;

namespace System.Workflow.Runtime
{
	public class WorkflowRuntime : IServiceProvider, IDisposable
	{
		private readonly List<object> services = new List<object>();
		private readonly Dictionary<Guid, WorkflowExecutor> loaded = new Dictionary<Guid, WorkflowExecutor>();
		private WorkflowSchedulerService scheduler;

		public WorkflowRuntime()
		{
		}

		/// <summary>
		/// configSectionName is ignored here, unlike WF3, where this constructor reads the
		/// runtime's services and settings from that section of the application configuration.
		/// </summary>
		public WorkflowRuntime(string configSectionName) : this()
		{
		}

		public bool IsStarted { get; private set; }

		public string Name { get; set; }

		public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;
		public event EventHandler<WorkflowTerminatedEventArgs> WorkflowTerminated;
		public event EventHandler<WorkflowEventArgs> WorkflowStarted;
		public event EventHandler<WorkflowEventArgs> WorkflowCreated;
		public event EventHandler<ServicesExceptionNotHandledEventArgs> ServicesExceptionNotHandled;
		public event EventHandler<WorkflowRuntimeEventArgs> Started;
		public event EventHandler<WorkflowRuntimeEventArgs> Stopped;

		internal WorkflowSchedulerService Scheduler
		{
			get
			{
				if (scheduler == null)
				{
					scheduler = GetService<WorkflowSchedulerService>();
					if (scheduler == null)
					{
						scheduler = new DefaultWorkflowSchedulerService();
						AddService(scheduler);
					}
				}
				return scheduler;
			}
		}

		public void AddService(object service)
		{
			if (service == null)
				throw new ArgumentNullException("service");
			lock (services)
			{
				if (services.Contains(service))
					throw new InvalidOperationException("The service is already added.");
				services.Add(service);
			}
			WorkflowRuntimeService rs = service as WorkflowRuntimeService;
			if (rs != null)
			{
				rs.SetRuntime(this);
				if (IsStarted)
					rs.Start();
			}
		}

		public void RemoveService(object service)
		{
			lock (services)
			{
				services.Remove(service);
			}
			WorkflowRuntimeService rs = service as WorkflowRuntimeService;
			if (rs != null && rs.StateInternal == WorkflowRuntimeServiceState.Started)
				rs.Stop();
			if (ReferenceEquals(service, scheduler))
				scheduler = null;
		}

		public object GetService(Type serviceType)
		{
			lock (services)
			{
				foreach (object s in services)
					if (serviceType.IsInstanceOfType(s))
						return s;
			}
			return null;
		}

		public T GetService<T>()
		{
			return (T)GetService(typeof(T));
		}

		public ReadOnlyCollection<object> GetAllServices(Type serviceType)
		{
			List<object> list = new List<object>();
			lock (services)
			{
				foreach (object s in services)
					if (serviceType.IsInstanceOfType(s))
						list.Add(s);
			}
			return list.AsReadOnly();
		}

		public ReadOnlyCollection<T> GetAllServices<T>()
		{
			List<T> list = new List<T>();
			foreach (object s in GetAllServices(typeof(T)))
				list.Add((T)s);
			return list.AsReadOnly();
		}

		public void StartRuntime()
		{
			if (IsStarted)
				return;
			WorkflowSchedulerService unused = Scheduler;
			List<object> copy;
			lock (services) { copy = new List<object>(services); }
			foreach (object s in copy)
			{
				WorkflowRuntimeService rs = s as WorkflowRuntimeService;
				if (rs != null && rs.StateInternal != WorkflowRuntimeServiceState.Started)
					rs.Start();
			}
			IsStarted = true;
			if (Started != null)
				Started(this, new WorkflowRuntimeEventArgs(true));
		}

		public void StopRuntime()
		{
			if (!IsStarted)
				return;
			List<object> copy;
			lock (services) { copy = new List<object>(services); }
			foreach (object s in copy)
			{
				WorkflowRuntimeService rs = s as WorkflowRuntimeService;
				if (rs != null && rs.StateInternal == WorkflowRuntimeServiceState.Started)
					rs.Stop();
			}
			lock (loaded) { loaded.Clear(); }
			IsStarted = false;
			if (Stopped != null)
				Stopped(this, new WorkflowRuntimeEventArgs(false));
		}

		public WorkflowInstance CreateWorkflow(Type workflowType)
		{
			return CreateWorkflow(workflowType, null, Guid.NewGuid());
		}

		public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues)
		{
			return CreateWorkflow(workflowType, namedArgumentValues, Guid.NewGuid());
		}

		public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues, Guid instanceId)
		{
			Activity root = (Activity)Activator.CreateInstance(workflowType);
			if (namedArgumentValues != null)
			{
				foreach (KeyValuePair<string, object> pair in namedArgumentValues)
				{
					var prop = workflowType.GetProperty(pair.Key);
					if (prop == null)
						throw new ArgumentException("The workflow has no property named '" + pair.Key + "'.");
					prop.SetValue(root, pair.Value, null);
				}
			}
			return CreateWorkflow(root, instanceId);
		}

		/// <summary>Loads an instance over an activity tree that was built or deserialized by the host.</summary>
		public WorkflowInstance CreateWorkflow(Activity rootActivity, Guid instanceId)
		{
			if (!IsStarted)
				StartRuntime();
			WorkflowExecutor executor = new WorkflowExecutor(this, rootActivity, instanceId);
			lock (loaded) { loaded[instanceId] = executor; }
			if (WorkflowCreated != null)
				WorkflowCreated(this, new WorkflowEventArgs(executor.Instance));
			return executor.Instance;
		}

		/// <summary>
		/// An instance that is not in memory gives an InvalidOperationException here, whereas WF3
		/// first tries to load it through the persistence service.
		/// </summary>
		public WorkflowInstance GetWorkflow(Guid instanceId)
		{
			lock (loaded)
			{
				WorkflowExecutor e;
				if (loaded.TryGetValue(instanceId, out e))
					return e.Instance;
			}
			throw new InvalidOperationException("The workflow instance '" + instanceId + "' is not loaded.");
		}

		public ReadOnlyCollection<WorkflowInstance> GetLoadedWorkflows()
		{
			List<WorkflowInstance> list = new List<WorkflowInstance>();
			lock (loaded)
			{
				foreach (WorkflowExecutor e in loaded.Values)
					list.Add(e.Instance);
			}
			return list.AsReadOnly();
		}

		internal void OnStarted(WorkflowExecutor executor)
		{
			if (WorkflowStarted != null)
				WorkflowStarted(this, new WorkflowEventArgs(executor.Instance));
		}

		internal void OnCompleted(WorkflowExecutor executor)
		{
			lock (loaded) { loaded.Remove(executor.InstanceId); }
			if (WorkflowCompleted != null)
				WorkflowCompleted(this, new WorkflowCompletedEventArgs(executor.Instance, executor.Root));
		}

		internal void OnTerminated(WorkflowExecutor executor, Exception ex)
		{
			lock (loaded) { loaded.Remove(executor.InstanceId); }
			if (WorkflowTerminated != null)
				WorkflowTerminated(this, new WorkflowTerminatedEventArgs(executor.Instance, ex));
		}

		internal void OnServicesException(Exception ex, Guid instanceId)
		{
			if (ServicesExceptionNotHandled != null)
				ServicesExceptionNotHandled(this, new ServicesExceptionNotHandledEventArgs(ex, instanceId));
		}

		public void Dispose()
		{
			StopRuntime();
		}
	}

	public sealed class WorkflowInstance
	{
		private readonly WorkflowExecutor executor;

		internal WorkflowInstance(WorkflowExecutor executor)
		{
			this.executor = executor;
		}

		public Guid InstanceId { get { return executor.InstanceId; } }

		public WorkflowRuntime WorkflowRuntime { get { return executor.Runtime; } }

		public Activity GetWorkflowDefinition()
		{
			return executor.Root;
		}

		public void Start()
		{
			executor.Runtime.OnStarted(executor);
			executor.Start();
		}

		public void Terminate(string error)
		{
			executor.Terminate(new WorkflowTerminatedException(error));
		}

		/// <summary>
		/// Abort here ends the instance the way Terminate does and raises WorkflowTerminated; in
		/// WF3, Abort drops the in-memory state back to the last persistence point and raises
		/// WorkflowAborted instead.
		/// </summary>
		public void Abort()
		{
			executor.Terminate(new WorkflowTerminatedException("The workflow was aborted."));
		}

		/// <summary>
		/// pendingWork and workItem are ignored, so IPendingWork is never called; WF3 hands them to
		/// the instance's work batch, which commits them with its next persistence point.
		/// </summary>
		public void EnqueueItem(IComparable queueName, object item, IPendingWork pendingWork, object workItem)
		{
			executor.EnqueueItem(queueName, item);
		}

		public override bool Equals(object obj)
		{
			WorkflowInstance other = obj as WorkflowInstance;
			return other != null && other.InstanceId == InstanceId;
		}

		public override int GetHashCode()
		{
			return InstanceId.GetHashCode();
		}
	}

	public interface IPendingWork
	{
		bool MustCommit(System.Collections.ICollection items);
		void Commit(System.Transactions.Transaction transaction, System.Collections.ICollection items);
		void Complete(bool succeeded, System.Collections.ICollection items);
	}

	public class WorkflowEventArgs : EventArgs
	{
		internal WorkflowEventArgs(WorkflowInstance instance) { WorkflowInstance = instance; }
		public WorkflowInstance WorkflowInstance { get; private set; }
	}

	public class WorkflowCompletedEventArgs : WorkflowEventArgs
	{
		internal WorkflowCompletedEventArgs(WorkflowInstance instance, Activity definition) : base(instance)
		{
			WorkflowDefinition = definition;
			// OutputParameters always stays empty here; in WF3 it holds the values of the root
			// activity's public properties when the workflow completes.
			OutputParameters = new Dictionary<string, object>();
		}
		public Activity WorkflowDefinition { get; private set; }
		public Dictionary<string, object> OutputParameters { get; private set; }
	}

	public class WorkflowTerminatedEventArgs : WorkflowEventArgs
	{
		internal WorkflowTerminatedEventArgs(WorkflowInstance instance, Exception exception) : base(instance)
		{
			Exception = exception;
		}
		public Exception Exception { get; private set; }
	}

	public sealed class WorkflowRuntimeEventArgs : EventArgs
	{
		internal WorkflowRuntimeEventArgs(bool isStarted) { IsStarted = isStarted; }
		public bool IsStarted { get; private set; }
	}

	public sealed class ServicesExceptionNotHandledEventArgs : EventArgs
	{
		internal ServicesExceptionNotHandledEventArgs(Exception exception, Guid instanceId)
		{
			Exception = exception;
			WorkflowInstanceId = instanceId;
		}
		public Exception Exception { get; private set; }
		public Guid WorkflowInstanceId { get; private set; }
	}

	[Serializable]
	public class WorkflowTerminatedException : Exception
	{
		public WorkflowTerminatedException() { }
		public WorkflowTerminatedException(string message) : base(message) { }
	}

	[Serializable]
	public class WorkflowOwnershipException : Exception
	{
		public WorkflowOwnershipException() { }
		public WorkflowOwnershipException(Guid instanceId) : base("The workflow instance '" + instanceId + "' is owned elsewhere.") { InstanceId = instanceId; }
		public WorkflowOwnershipException(string message) : base(message) { }
		public Guid InstanceId { get; set; }
	}
}
