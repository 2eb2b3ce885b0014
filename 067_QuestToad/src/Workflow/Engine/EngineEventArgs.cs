using System;
using System.Workflow.ComponentModel.Compiler;

namespace Quest.Toad.Workflow
{
	/// <summary>
	/// A message the engine reports while it builds and runs a script.
	/// </summary>
	public class EngineEventArgs : EventArgs
	{
		public EngineEventArgs(string message)
		{
			Message = message;
		}

		public string Message { get; private set; }
	}

	/// <summary>
	/// A build message that carries the results of checking the script.
	/// </summary>
	public class CompilerResultEventArgs : EngineEventArgs
	{
		public CompilerResultEventArgs(string message, WorkflowCompilerResults compilerResults)
			: base(message)
		{
			CompilerResults = compilerResults;
		}

		public WorkflowCompilerResults CompilerResults { get; private set; }
	}
}
