using System;
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Automation.AutomationTours.ImportWizardTour
{
	/// <summary>
	/// What the wizard collected, for the automation designer to build the script from.
	/// </summary>
	public class ImportWizardTourEventArgs : EventArgs
	{
		public ConnectMediator Mediator { get; set; }

		/// <summary>The Import Wizard template file.</summary>
		public string ImportFileName { get; set; }
	}
}
