using System.Workflow.Runtime.Hosting;

namespace Quest.Toad.Workflow
{
	/// <summary>
	/// A service the engine adds to the workflow runtime for the length of one run, so the
	/// activities can reach it through their execution context.
	/// </summary>
	public abstract class WorkflowService : WorkflowRuntimeService
	{
	}
}
