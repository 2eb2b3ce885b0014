/*
 * Adds a query, connection, save destination, export table list and publish settings, with no
 * behaviour of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Refreshes a dimensional view and exports it.</summary>
	public class DimViewActivity : BaseActivity
	{
		public string SqlQuery { get; set; }

		public string ConnectionMediator { get; set; }

		public StorageType SaveDestinationType { get; set; }

		[Browsable(false)]

		public List<string> ExportTables { get; set; }

		/// <summary>
		/// Serialized as content and created with each instance, so its settings start non-null.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]

		public ActivityPublishSettings Settings { get; set; } = new ActivityPublishSettings();

	}
}
