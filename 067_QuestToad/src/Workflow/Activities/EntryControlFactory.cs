using System.Workflow.ComponentModel;
using Quest.Toad.Workflow.Activities.Database;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Creates the control the properties tab shows to edit an activity: the activity's own
	/// entry control, or null for an activity edited in the property grid only.
	/// </summary>
	public static class EntryControlFactory
	{
		public static BaseEntryControl EntryControl(Activity activity)
		{
			if (activity is DataVisualizationActivity)
				return new DataVisualizationEntryControl();
			if (activity is ImportWizardActivity)
				return new ImportWizardEntryControl();
			return null;
		}
	}
}
