using System;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// The prefix of the names given to new instances of an activity ("Copy_" gives Copy_1, Copy_2, ...).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class InstanceNameBaseAttribute : Attribute
	{
		public InstanceNameBaseAttribute(string baseName)
		{
			BaseName = baseName;
		}

		public string BaseName { get; private set; }
	}
}
