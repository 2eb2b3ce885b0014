using System;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// A file an activity uses, kept with its content so the script can carry it embedded.
	/// </summary>
	[Serializable]
	public class FileDescriptionXml : FileDescription
	{
		public FileDescriptionXml()
		{
			Xml = string.Empty;
		}

		/// <summary>The embedded content of the file.</summary>
		public string Xml { get; set; }
	}
}
