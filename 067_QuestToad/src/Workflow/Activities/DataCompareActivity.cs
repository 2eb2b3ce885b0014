/*
 * An activity for comparing data, built on the row count base.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;
using Quest.Toad.Workflow.Activities.Database;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Compares the data of two connections.</summary>
	public class DataCompareActivity : BaseRowCountActivity
	{
		/// <summary>
		/// Hidden from the property grid and not serialized, so the engine exists only at run time.
		/// </summary>
		[Browsable(false)]

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

		public Quest.Toad.DataCompare.DataCompareEngine DataCompareEngineInstance { get; set; }

	}
}
