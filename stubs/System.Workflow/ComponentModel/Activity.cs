// Stand-in for System.Workflow.ComponentModel (WF3, not served): the activity model, run by the stand-in runtime.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Workflow.Runtime;

namespace System.Workflow.ComponentModel
{
	public enum ActivityExecutionStatus
	{
		Initialized = 0,
		Executing = 1,
		Canceling = 2,
		Closed = 3,
		Compensating = 4,
		Faulting = 5
	}

	public enum ActivityExecutionResult
	{
		None = 0,
		Succeeded = 1,
		Canceled = 2,
		Compensated = 3,
		Faulted = 4,
		Uninitialized = 5
	}

	public class Activity : DependencyObject
	{
		private string name;
		internal WorkflowExecutor executor;

		public Activity()
		{
			Enabled = true;
			ExecutionStatus = ActivityExecutionStatus.Initialized;
		}

		public Activity(string name) : this()
		{
			this.name = name;
		}

		[Browsable(true)]
		public string Name
		{
			get { return name ?? (Site != null ? Site.Name : null); }
			set { name = value; }
		}

		/// <summary>
		/// QualifiedName is just Name in this stub. In WF3, the name of an activity inside a custom
		/// composite activity is prefixed with the qualified name of that enclosing activity.
		/// </summary>
		public string QualifiedName { get { return Name; } }

		public string Description { get; set; }

		public bool Enabled { get; set; }

		public CompositeActivity Parent { get; internal set; }

		public ActivityExecutionStatus ExecutionStatus { get; internal set; }

		public ActivityExecutionResult ExecutionResult { get; internal set; }

		/// <summary>Raised when the activity has closed.</summary>
		public event EventHandler<ActivityExecutionStatusChangedEventArgs> Closed;

		protected Guid WorkflowInstanceId
		{
			get
			{
				WorkflowExecutor e = Executor;
				return e != null ? e.InstanceId : Guid.Empty;
			}
		}

		internal WorkflowExecutor Executor
		{
			get
			{
				Activity a = this;
				while (a.Parent != null && a.executor == null)
					a = a.Parent;
				return a.executor;
			}
		}

		public Activity GetActivityByName(string activityQualifiedName)
		{
			return GetActivityByName(activityQualifiedName, false);
		}

		public Activity GetActivityByName(string activityQualifiedName, bool withinThisActivityOnly)
		{
			Activity root = this;
			if (!withinThisActivityOnly)
				while (root.Parent != null)
					root = root.Parent;
			return Find(root, activityQualifiedName);
		}

		private static Activity Find(Activity activity, string name)
		{
			if (activity.Name == name)
				return activity;
			CompositeActivity composite = activity as CompositeActivity;
			if (composite != null)
			{
				foreach (Activity child in composite.Activities)
				{
					Activity found = Find(child, name);
					if (found != null)
						return found;
				}
			}
			return null;
		}

		protected internal virtual void Initialize(IServiceProvider provider)
		{
		}

		protected internal virtual void Uninitialize(IServiceProvider provider)
		{
		}

		protected internal virtual ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			return ActivityExecutionStatus.Closed;
		}

		protected internal virtual ActivityExecutionStatus Cancel(ActivityExecutionContext executionContext)
		{
			return ActivityExecutionStatus.Closed;
		}

		protected internal virtual ActivityExecutionStatus HandleFault(ActivityExecutionContext executionContext, Exception exception)
		{
			return ActivityExecutionStatus.Closed;
		}

		protected internal void RaiseEvent(DependencyProperty dependencyEvent, object sender, EventArgs e)
		{
			foreach (Delegate handler in GetInvocationList<Delegate>(dependencyEvent))
				WorkflowExecutor.InvokeHandler(handler, sender, e);
		}

		protected internal void RaiseGenericEvent<T>(DependencyProperty dependencyEvent, object sender, T e) where T : EventArgs
		{
			foreach (Delegate handler in GetInvocationList<Delegate>(dependencyEvent))
				WorkflowExecutor.InvokeHandler(handler, sender, e);
		}

		/// <summary>Runs the handler later on the workflow thread; the sender is this activity's execution context.</summary>
		protected void Invoke<T>(EventHandler<T> handler, T e) where T : EventArgs
		{
			WorkflowExecutor e2 = Executor;
			if (e2 == null)
				throw new InvalidOperationException("The activity '" + Name + "' is not part of a running workflow.");
			e2.Post(() => handler(new ActivityExecutionContext(this, e2), e));
		}

		internal void OnClosed()
		{
			EventHandler<ActivityExecutionStatusChangedEventArgs> closed = Closed;
			if (closed != null)
				closed(this, new ActivityExecutionStatusChangedEventArgs(ExecutionStatus, ExecutionResult, this));
		}

		public override string ToString()
		{
			return Name + " [" + GetType().FullName + "]";
		}
	}

	public class ActivityExecutionStatusChangedEventArgs : EventArgs
	{
		public ActivityExecutionStatusChangedEventArgs(ActivityExecutionStatus status, ActivityExecutionResult result, Activity activity)
		{
			ExecutionStatus = status;
			ExecutionResult = result;
			Activity = activity;
		}
		public ActivityExecutionStatus ExecutionStatus { get; private set; }
		public ActivityExecutionResult ExecutionResult { get; private set; }
		public Activity Activity { get; private set; }
	}

	public class CompositeActivity : Activity
	{
		public CompositeActivity()
		{
			Activities = new ActivityCollection(this);
		}

		public CompositeActivity(string name) : this()
		{
			Name = name;
		}

		public ActivityCollection Activities { get; private set; }

		public ReadOnlyCollection<Activity> EnabledActivities
		{
			get
			{
				List<Activity> list = new List<Activity>();
				// Only FaultHandlersActivity is left out here. WF3 leaves out every framework
				// handler activity, so cancellation and compensation handlers would still count as
				// enabled children in this stub.
				foreach (Activity a in Activities)
					if (a.Enabled && !(a is FaultHandlersActivity))
						list.Add(a);
				return list.AsReadOnly();
			}
		}

		protected internal override void Initialize(IServiceProvider provider)
		{
			base.Initialize(provider);
			foreach (Activity child in Activities)
				child.Initialize(provider);
		}

		protected internal override void Uninitialize(IServiceProvider provider)
		{
			foreach (Activity child in Activities)
				child.Uninitialize(provider);
			base.Uninitialize(provider);
		}
	}

	public sealed class ActivityCollection : Collection<Activity>
	{
		private readonly CompositeActivity owner;

		public ActivityCollection(Activity owner)
		{
			this.owner = owner as CompositeActivity;
		}

		public Activity this[string key]
		{
			get
			{
				foreach (Activity a in this)
					if (a.Name == key)
						return a;
				return null;
			}
		}

		protected override void InsertItem(int index, Activity item)
		{
			item.Parent = owner;
			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, Activity item)
		{
			item.Parent = owner;
			base.SetItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].Parent = null;
			base.RemoveItem(index);
		}
	}

	public sealed class ActivityExecutionContext : IServiceProvider, IDisposable
	{
		private readonly WorkflowExecutor executor;

		internal ActivityExecutionContext(Activity activity, WorkflowExecutor executor)
		{
			Activity = activity;
			this.executor = executor;
		}

		public Activity Activity { get; private set; }

		public object GetService(Type serviceType)
		{
			return executor.GetService(serviceType);
		}

		public T GetService<T>()
		{
			return (T)GetService(typeof(T));
		}

		/// <summary>Closes the activity of this context.</summary>
		public void CloseActivity()
		{
			executor.Close(Activity, ActivityExecutionResult.Succeeded);
		}

		/// <summary>Schedules a child activity of this context's activity.</summary>
		public void ExecuteActivity(Activity activity)
		{
			if (activity.Parent != Activity)
				throw new InvalidOperationException("Only a child activity can be executed.");
			executor.Schedule(activity);
		}

		public void CancelActivity(Activity activity)
		{
			executor.Close(activity, ActivityExecutionResult.Canceled);
		}

		public void Dispose()
		{
		}
	}

	public abstract class ActivityCondition : DependencyObject
	{
		public abstract bool Evaluate(Activity activity, IServiceProvider provider);
	}

	public class WorkflowParameterBinding
	{
		public WorkflowParameterBinding() { }
		public WorkflowParameterBinding(string parameterName) { ParameterName = parameterName; }
		public string ParameterName { get; set; }
		public object Value { get; set; }
	}

	public sealed class WorkflowParameterBindingCollection : KeyedCollection<string, WorkflowParameterBinding>
	{
		public WorkflowParameterBindingCollection(Activity owner) { }

		protected override string GetKeyForItem(WorkflowParameterBinding item)
		{
			return item.ParameterName;
		}

		public WorkflowParameterBinding GetItem(string key)
		{
			return Contains(key) ? this[key] : null;
		}
	}
}
