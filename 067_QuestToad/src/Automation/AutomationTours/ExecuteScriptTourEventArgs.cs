using System;
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Automation.AutomationTours.ExecuteScriptTour
{
	/// <summary>
	/// What the wizard collected, for the automation designer to build the script from.
	/// </summary>
	public class ExecuteScriptTourEventArgs : EventArgs
	{
		public ConnectMediator Mediator { get; set; }

		public string InputDatasetSql { get; set; }

		public Quest.Toad.Automation.StorageType StorageType { get; set; }

		public string DatabaseName { get; set; }

		public string TableName { get; set; }

		public bool IsSnapshot { get; set; }

		public bool TruncateTable { get; set; }

		public Quest.Toad.Workflow.Activities.DatasetPublishingOptionsClass DatasetPublishingOptions { get; set; }
	}
}
