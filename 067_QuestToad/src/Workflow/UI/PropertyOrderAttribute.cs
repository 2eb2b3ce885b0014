using System;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// The position of a property in the activity property grid; PropertySorter lists properties by it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class PropertyOrderAttribute : Attribute
	{
		public PropertyOrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; private set; }
	}
}
