// Stand-in for System.Workflow.ComponentModel (WF3, not served): fault handlers, kept with a composite and not run in its normal flow.
using System;

namespace System.Workflow.ComponentModel
{
	public sealed class FaultHandlersActivity : CompositeActivity
	{
		public FaultHandlersActivity() { }
		public FaultHandlersActivity(string name) : base(name) { }
	}

	public sealed class FaultHandlerActivity : CompositeActivity
	{
		public FaultHandlerActivity() { }
		public FaultHandlerActivity(string name) : base(name) { }

		/// <summary>The exception type this handler takes.</summary>
		public Type FaultType { get; set; }

		public Exception Fault { get; internal set; }
	}
}
