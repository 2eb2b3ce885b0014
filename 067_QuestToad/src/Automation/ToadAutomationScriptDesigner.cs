using System;
using System.Workflow.ComponentModel.Design;

namespace Quest.Toad.Automation
{
	/// <summary>
	/// The root designer of a script: it gives the view the designer control shows.
	/// </summary>
	public class ToadAutomationScriptDesigner : SequentialWorkflowRootDesigner
	{
	}
}
