using System;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// Marks an activity property kept only so that older scripts still load; the designer skips it
	/// when it checks or converts paths.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class ObsoletePropertyAttribute : Attribute
	{
	}
}
