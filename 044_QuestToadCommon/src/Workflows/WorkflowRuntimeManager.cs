using System;
using System.Collections.Generic;
using System.Workflow.Runtime;

using Quest.Toad.Common.Services;
using Quest.Toad.Db;

namespace Quest.Toad.Common.Workflows
{
	/// <summary>
	/// Keeps one workflow runtime per connection. Each runtime runs its work through a
	/// SynchronizationContextSchedulerService created on the caller's (UI) thread, and offers the
	/// connection as a service, so activities find it with GetService&lt;IConnection&gt;().
	/// </summary>
	public sealed class WorkflowRuntimeManager
	{
		private static readonly WorkflowRuntimeManager runtimeManager = new WorkflowRuntimeManager();

		private readonly Dictionary<IConnection, WorkflowRuntime> runtimes = new Dictionary<IConnection, WorkflowRuntime>();

		private WorkflowRuntimeManager()
		{
		}

		public static WorkflowRuntimeManager RuntimeManager
		{
			get { return runtimeManager; }
		}

		public WorkflowRuntime GetRuntime(IConnection connection)
		{
			if (connection == null)
				throw new ArgumentNullException("connection");
			lock (runtimes)
			{
				WorkflowRuntime runtime;
				if (!runtimes.TryGetValue(connection, out runtime))
				{
					runtime = new WorkflowRuntime();
					runtime.AddService(new SynchronizationContextSchedulerService());
					runtime.AddService(connection);
					runtime.StartRuntime();
					runtimes.Add(connection, runtime);
				}
				return runtime;
			}
		}

		/// <summary>Stops and forgets the runtime of a connection that is being closed.</summary>
		public void ReleaseRuntime(IConnection connection)
		{
			WorkflowRuntime runtime;
			lock (runtimes)
			{
				if (connection == null || !runtimes.TryGetValue(connection, out runtime))
					return;
				runtimes.Remove(connection);
			}
			runtime.StopRuntime();
		}
	}
}
