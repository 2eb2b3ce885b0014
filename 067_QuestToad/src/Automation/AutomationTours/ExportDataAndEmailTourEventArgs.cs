using System;
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Automation.AutomationTours.ExportDataAndEmailTour
{
	/// <summary>
	/// What the wizard collected, for the automation designer to build the script from.
	/// </summary>
	public class ExportDataAndEmailTourEventArgs : EventArgs
	{
		/// <summary>The connection the data is selected from.</summary>
		public ConnectMediator Mediator { get; set; }

		/// <summary>The SELECT statement of the export.</summary>
		public string SelectDataActivityEventArgs { get; set; }

		/// <summary>The Excel file the data is exported to.</summary>
		public string ExcelExportInstanceOptions { get; set; }

		/// <summary>The addresses the export is e-mailed to.</summary>
		public string EmailActivityEventArgs { get; set; }
	}
}
