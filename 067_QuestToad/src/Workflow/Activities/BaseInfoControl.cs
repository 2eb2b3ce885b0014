/*
 * Shows the current activity's name and description above a list of its validation errors.
 * LoadActivityValues fills the label, and each UpdateValidationErrors call replaces the list.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Compiler;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Shows an activity's description and its validation errors (activities edited in the
	/// property grid).
	/// </summary>
	public class BaseInfoControl : BaseEntryControl
	{
		private readonly Label description = new Label();
		private readonly ListBox errorList = new ListBox();

		public BaseInfoControl()
		{
			description.Dock = DockStyle.Top;
			description.Height = 60;
			errorList.Dock = DockStyle.Fill;
			errorList.ForeColor = Color.DarkRed;
			// The description is added last so that it docks to the top first and the list fills
			// the space left. In the reverse order, the list would cover the label.
			Controls.Add(errorList);
			Controls.Add(description);
		}

		public override void LoadActivityValues()
		{
			System.ComponentModel.DescriptionAttribute attribute = (System.ComponentModel.DescriptionAttribute)System.ComponentModel.TypeDescriptor.GetAttributes(CurrentActivity)[typeof(System.ComponentModel.DescriptionAttribute)];
			// Builds "Name: description", or just the name when there is no description attribute
			// or it is empty.
			description.Text = CurrentActivity.Name + (attribute != null && attribute.Description.Length > 0 ? ": " + attribute.Description : string.Empty);
		}

		public override void UpdateValidationErrors(ValidationErrorCollection errors)
		{
			// Cleared first so errors from an earlier validation are not kept beside the current
			// ones.
			errorList.Items.Clear();
			foreach (ValidationError error in errors)
			{
				errorList.Items.Add(error.ErrorText);
			}
		}
	}
}
