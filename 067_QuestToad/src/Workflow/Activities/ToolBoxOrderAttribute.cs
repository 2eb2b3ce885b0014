using System;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The position of an activity within its toolbox group.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ToolBoxOrderAttribute : Attribute
	{
		public ToolBoxOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; private set; }
	}
}
