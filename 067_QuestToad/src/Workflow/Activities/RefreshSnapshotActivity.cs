/*
 * Stores two settings, a data source name and a destination StorageType, as plain auto-properties
 * with no logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>Refreshes a snapshot on the hub.</summary>
	public class RefreshSnapshotActivity : BaseActivity
	{
		public string DatasourceTSName { get; set; }

		public StorageType DestinationType { get; set; }

	}
}
