using System;

namespace Quest.Toad.Automation
{
	/// <summary>A report sent to automation from its document.</summary>
	public class ToadReportSendToAutomationEventArgs : EventArgs
	{
		public string ToadReportFileName { get; set; }

		public string ResultFileName { get; set; }

		public Quest.Toad.ConnectionManager.ConnectMediator ConnectMediator { get; set; }
	}

	/// <summary>A transform-and-cleanse project sent to automation from its document.</summary>
	public class CleansingSendToAutomationEventArgs : EventArgs
	{
		public string CleansingReportFileName { get; set; }

		public Quest.Toad.ConnectionManager.ConnectMediator ConnectMediator { get; set; }
	}

	/// <summary>A visualization sent to automation from its document.</summary>
	public class VisualizationSendToAutomationEventArgs : EventArgs
	{
		public string VisualizationReportFileName { get; set; }
	}
}
