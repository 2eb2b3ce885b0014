/*
 * Keeps two string settings, AutomationScript and ScriptEmbed, as plain auto-properties and
 * overrides no execution behaviour of BaseActivity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Runs another automation script.</summary>
	public class RunAutomationScriptActivity : BaseActivity
	{
		public string AutomationScript { get; set; }

		public string ScriptEmbed { get; set; }

	}
}
