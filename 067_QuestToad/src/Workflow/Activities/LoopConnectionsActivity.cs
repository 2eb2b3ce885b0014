/*
 * Declares a sequence activity that carries a list of connection descriptions. The list is created
 * with the activity and cannot be replaced, and it is serialized by content, so its items are
 * saved with the activity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Runs its activities once for each connection.</summary>
	public class LoopConnectionsActivity : SequenceActivity
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]

		public List<Quest.Toad.Workflow.Activities.Database.ConnectionDescription> ConnectionDescriptions { get; } = new List<Quest.Toad.Workflow.Activities.Database.ConnectionDescription>();

	}
}
