using System.Windows.Forms;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Shown for the script itself, which has no options of its own here.
	/// </summary>
	public class NoOptionsEntryControl : BaseEntryControl
	{
		public NoOptionsEntryControl()
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.Text = Quest.Toad.Util.Global.GetString("Select an activity to see its options.");
			Controls.Add(label);
		}
	}
}
