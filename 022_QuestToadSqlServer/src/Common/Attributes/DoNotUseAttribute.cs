using System;

namespace Quest.Toad.SqlServer.Common.Attributes
{
	/// <summary>Marks a member kept for older callers that new code must not use.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class DoNotUseAttribute : Attribute
	{
	}
}
