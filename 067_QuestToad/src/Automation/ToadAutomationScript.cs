using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace Quest.Toad.Automation
{
	/// <summary>
	/// The root of an automation script: its activities run one after another.
	/// </summary>
	[Designer(typeof(ToadAutomationScriptDesigner), typeof(IRootDesigner))]
	public class ToadAutomationScript : SequentialWorkflowActivity, Quest.Toad.Workflow.Activities.IEmbedProjectFile
	{
		public ToadAutomationScript()
		{
		}

		public ToadAutomationScript(string name)
			: base(name)
		{
		}

		/// <summary>The serialization manager of the design surface the script was loaded on.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializationManager SerializationManager { get; set; }

		/// <summary>Whether the activity is (still) part of this script.</summary>
		public bool ActivityExists(Activity activity)
		{
			if (activity == null)
			{
				return false;
			}
			if (activity == this)
			{
				return true;
			}
			return Quest.Toad.Workflow.UI.ToadFile.AllActivities(this).Contains(activity);
		}

		public void RemoveActivity(Activity activity)
		{
			Activities.Remove(activity);
		}

		/// <summary>Embeds the project file of each of its activities that keeps one (the script's save with "Embed files").</summary>
		public void EmbedProjectFile(bool embedSql)
		{
			foreach (Activity activity in Quest.Toad.Workflow.UI.ToadFile.AllActivities(this))
			{
				if (activity != this && activity is Quest.Toad.Workflow.Activities.IEmbedProjectFile)
				{
					((Quest.Toad.Workflow.Activities.IEmbedProjectFile)activity).EmbedProjectFile(embedSql);
				}
			}
		}
	}
}
