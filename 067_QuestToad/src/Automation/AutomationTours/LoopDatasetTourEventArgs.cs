using System;
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Automation.AutomationTours.LoopDatasetTour
{
	/// <summary>
	/// What the wizard collected, for the automation designer to build the script from.
	/// </summary>
	public class LoopDatasetTourEventArgs : EventArgs
	{
		public ConnectMediator Mediator { get; set; }

		/// <summary>The statement whose rows are looped over.</summary>
		public string InputDatasetSql { get; set; }

		/// <summary>The statement run for each row.</summary>
		public string InputLoopingSql { get; set; }

		/// <summary>The Excel file each row's data is exported to.</summary>
		public string ExcelOptions { get; set; }
	}
}
