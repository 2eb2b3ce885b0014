using System;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>
	/// The base of the activities that open a connection for the activities they hold.
	/// </summary>
	public abstract class BaseConnectionActivity : SequenceActivity
	{
		protected BaseConnectionActivity()
		{
		}

		protected BaseConnectionActivity(string name)
			: base(name)
		{
		}

		/// <summary>Whether an activity placed in parent can use a connection activity's connection.</summary>
		public static bool CanInheritConnection(Activity parent)
		{
			for (Activity a = parent; a != null; a = a.Parent)
			{
				if (a is BaseConnectionActivity)
				{
					return true;
				}
			}
			return false;
		}
	}
}
