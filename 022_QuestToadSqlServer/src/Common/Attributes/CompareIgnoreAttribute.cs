using System;

namespace Quest.Toad.SqlServer.Common.Attributes
{
	/// <summary>Marks a property that comparing two objects' properties (to script their differences) leaves out.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class CompareIgnoreAttribute : Attribute
	{
	}
}
