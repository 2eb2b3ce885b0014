using System;

namespace Quest.Toad.SqlServer.Common.Attributes
{
	/// <summary>Marks a member kept for older callers that new code must not use.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class DoNotUseAttribute : Attribute
	{
		public DoNotUseAttribute()
		{
		}

		public DoNotUseAttribute(string message)
		{
			Message = message;
		}

		/// <summary>What to use instead.</summary>
		public string Message { get; private set; }
	}
}
