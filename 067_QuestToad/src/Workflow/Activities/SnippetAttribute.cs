using System;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The snippet class that fills a new activity of this type with example settings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class SnippetAttribute : Attribute
	{
		public SnippetAttribute(Type snippetType)
		{
			SnippetType = snippetType;
		}

		public Type SnippetType { get; private set; }
	}
}
