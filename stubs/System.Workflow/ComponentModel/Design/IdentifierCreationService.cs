// Stand-in for System.Workflow.ComponentModel.Design (WF3, not served): unique activity names on a design surface.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Workflow.ComponentModel.Design
{
	public interface IIdentifierCreationService
	{
		void EnsureUniqueIdentifiers(CompositeActivity parentActivity, ICollection childActivities);
		void ValidateIdentifier(Activity activity, string identifier);
	}

	/// <summary>Names each new activity (type name + number) so no two activities of the workflow share a name.</summary>
	public class IdentifierCreationService : IIdentifierCreationService
	{
		public void EnsureUniqueIdentifiers(CompositeActivity parentActivity, ICollection childActivities)
		{
			Activity root = parentActivity;
			while (root != null && root.Parent != null)
				root = root.Parent;
			HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			Collect(root, names, childActivities);
			foreach (Activity activity in childActivities)
				Rename(activity, names);
		}

		private static void Collect(Activity activity, HashSet<string> names, ICollection skip)
		{
			if (activity == null)
				return;
			bool skipped = false;
			foreach (object o in skip)
				if (o == activity)
					skipped = true;
			if (!skipped && !string.IsNullOrEmpty(activity.Name))
				names.Add(activity.Name);
			CompositeActivity composite = activity as CompositeActivity;
			if (composite != null)
				foreach (Activity child in composite.Activities)
					Collect(child, names, skip);
		}

		private static void Rename(Activity activity, HashSet<string> names)
		{
			string name = activity.Name;
			if (string.IsNullOrEmpty(name) || names.Contains(name))
			{
				// New names are built from the type name as spelled, giving CodeActivity1, where
				// the WF designer starts them in lower case, giving codeActivity1.
				string prefix = string.IsNullOrEmpty(name) ? activity.GetType().Name : name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
				int i = 1;
				while (names.Contains(prefix + i))
					i++;
				activity.Name = prefix + i;
				if (activity.Site != null)
					activity.Site.Name = activity.Name;
			}
			names.Add(activity.Name);
			CompositeActivity composite = activity as CompositeActivity;
			if (composite != null)
				foreach (Activity child in composite.Activities)
					Rename(child, names);
		}

		public void ValidateIdentifier(Activity activity, string identifier)
		{
			if (string.IsNullOrEmpty(identifier))
				throw new ArgumentException("The name is empty.");
			foreach (char c in identifier)
				if (!char.IsLetterOrDigit(c) && c != '_')
					throw new ArgumentException("'" + identifier + "' is not a valid name.");
		}
	}
}
