using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Defines automation variables.</summary>
	public class VariableActivity : BaseActivity
	{
		private readonly List<VariableDescription> variables = new List<VariableDescription> { new VariableDescription() };

		public string Variable_Name { get; set; }

		public string Variable_Value { get; set; }

		public string Sql { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]

		public List<VariableDescription> Variables { get { return variables; } }

	}
}
