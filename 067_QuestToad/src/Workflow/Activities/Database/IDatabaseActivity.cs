using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>An activity that runs against the connection of its database connection activity.</summary>
	public interface IDatabaseActivity
	{
		DatabaseConnectionActivity Connection { get; set; }
	}
}
