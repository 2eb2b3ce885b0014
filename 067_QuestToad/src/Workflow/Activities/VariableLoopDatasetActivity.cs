using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Runs its activities once for each row of a data set.</summary>
	public class VariableLoopDatasetActivity : SequenceActivity
	{
		public VariableLoopDatasetActivity() { }

		public VariableLoopDatasetActivity(string name) : base(name) { }

		public string Sql { get; set; }

		public string DataTable { get; set; }

		public string DatasetIndex { get; set; }

	}
}
