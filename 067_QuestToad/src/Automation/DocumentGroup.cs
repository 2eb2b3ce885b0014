using System;

namespace Quest.Toad.Automation
{
	/// <summary>
	/// The main window's document group of the automation document.
	/// </summary>
	public sealed class DocumentGroup
	{
		public enum DocumentGroupEnum
		{
			Overview,
			Editor,
			QueryBuilder,
			Reports,
			Tools,
			DatabaseAutomation,
			DatabaseUnderstanding,
			Analyst
		}

		private DocumentGroup(DocumentGroupEnum value)
		{
			Value = value;
		}

		public DocumentGroupEnum Value { get; private set; }

		public static implicit operator DocumentGroup(DocumentGroupEnum value)
		{
			return new DocumentGroup(value);
		}
	}
}
