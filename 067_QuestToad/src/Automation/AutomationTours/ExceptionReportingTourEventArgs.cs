using System;
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Automation.AutomationTours.ExceptionReportingTour
{
	/// <summary>
	/// What the wizard collected, for the automation designer to build the script from.
	/// </summary>
	public class ExceptionReportingTourEventArgs : EventArgs
	{
		public ConnectMediator Mediator { get; set; }

		/// <summary>The statement whose row count is checked.</summary>
		public string InputSqlStatementEventArgs { get; set; }

		/// <summary>The row count that means there is nothing to report.</summary>
		public int ExpectedRows { get; set; }

		public string RowCountVariableName { get; set; }

		/// <summary>The addresses the exception report is e-mailed to.</summary>
		public string EmailActivityEventArgs { get; set; }
	}
}
