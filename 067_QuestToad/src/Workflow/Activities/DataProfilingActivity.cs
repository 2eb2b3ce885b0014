/*
 * An activity whose only added member is a set of profiling options.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Profiles a data set.</summary>
	public class DataProfilingActivity : BaseActivity
	{
		public Quest.FastETL.Profiling.ProfilingOptions ProfilingOptions { get; set; }

	}
}
