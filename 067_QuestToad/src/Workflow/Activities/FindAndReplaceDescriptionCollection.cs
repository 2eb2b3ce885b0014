using System.Collections.ObjectModel;
using System.Workflow.ComponentModel;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The jobs of a find-and-replace activity; each knows the activity it belongs to.
	/// </summary>
	public class FindAndReplaceDescriptionCollection : Collection<FindAndReplaceDescription>
	{
		public FindAndReplaceDescriptionCollection(Activity owningActivity)
		{
			OwningActivity = owningActivity;
		}

		public Activity OwningActivity { get; private set; }

		protected override void InsertItem(int index, FindAndReplaceDescription item)
		{
			item.Parent = this;
			base.InsertItem(index, item);
		}
	}
}
