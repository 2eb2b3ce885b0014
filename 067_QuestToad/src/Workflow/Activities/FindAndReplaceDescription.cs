using System;
using System.ComponentModel;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// One find-and-replace job of a find-and-replace activity: the file searched, where the
	/// result goes, and what is replaced.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class FindAndReplaceDescription
	{
		public FindAndReplaceDescription()
		{
			SourceFileName = string.Empty;
			DestinationFolder = string.Empty;
			ReplaceFile = string.Empty;
			FindText = string.Empty;
			ReplaceText = string.Empty;
		}

		/// <summary>The list this job belongs to.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FindAndReplaceDescriptionCollection Parent { get; set; }

		public string SourceFileName { get; set; }

		public string DestinationFolder { get; set; }

		/// <summary>The name the result is saved under (the source's name when empty).</summary>
		public string DestinationFileName { get; set; }

		/// <summary>A file whose text is the replacement.</summary>
		public string ReplaceFile { get; set; }

		public string FindText { get; set; }

		public string ReplaceText { get; set; }
	}
}
