/*
 * Runs as one workflow step. If the execution context supplies the workflow service, Message is
 * passed through BindVariableCheck.SubstituteVarsAndCheck and logged at Info level; without the
 * service nothing is logged. Either way the step closes at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Writes a message to the automation log.</summary>
	public class LogActivity : BaseActivity
	{
		public string Message { get; set; }

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)

		{

		ToadWorkflowService service = executionContext.GetService<ToadWorkflowService>();

		if (service != null)

		{

		service.LogMessage(LogMessageID.Info, BindVariableCheck.SubstituteVarsAndCheck(this, Message, true));

		}

		return ActivityExecutionStatus.Closed;

		}

	}
}
