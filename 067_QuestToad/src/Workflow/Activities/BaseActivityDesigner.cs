using System;
using System.Drawing;
using System.Text;
using System.Workflow.ComponentModel.Design;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The design-surface look of an automation activity: its image and the summary text built
	/// from the activity's settings.
	/// </summary>
	public class BaseActivityDesigner : ActivityDesigner
	{
		public Image ActivityImage { get; set; }

		/// <summary>The text shown on the activity: its name, then its own details.</summary>
		public virtual string InfoText
		{
			get
			{
				StringBuilder builder = new StringBuilder();
				if (Activity != null)
				{
					builder.AppendLine(Activity.Name);
				}
				return AddActivitySpecificInfo(builder).ToString();
			}
		}

		protected virtual StringBuilder AddActivitySpecificInfo(StringBuilder builder)
		{
			return builder;
		}
	}
}
