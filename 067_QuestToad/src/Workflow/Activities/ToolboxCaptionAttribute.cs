using System;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The caption an activity has in the automation designer's toolbox.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ToolboxCaptionAttribute : Attribute
	{
		public ToolboxCaptionAttribute(Type activityType, string caption)
		{
			ActivityType = activityType;
			Caption = caption;
		}

		public Type ActivityType { get; private set; }
		public string Caption { get; private set; }
	}
}
