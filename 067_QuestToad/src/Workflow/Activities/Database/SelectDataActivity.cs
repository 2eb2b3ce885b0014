/*
 * Adds the query, target table and save-destination settings to the row count base, with no
 * behaviour of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>Selects data and saves it (local storage, the hub, a file).</summary>
	public class SelectDataActivity : BaseRowCountActivity
	{
		public string SqlScript { get; set; }

		public string SqlScriptEmbed { get; set; }

		public string DatabaseName { get; set; }

		public string TableName { get; set; }

		public bool TruncateTable { get; set; }

		public bool IsSnapshot { get; set; }

		public StorageType SaveDestinationType { get; set; }

		/// <summary>
		/// Serialized as content and created with each instance, so its options start non-null and
		/// are written into the markup.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]

		public DatasetPublishingOptionsClass DatasetPublishingOptions { get; set; } = new DatasetPublishingOptionsClass();

	}
}
