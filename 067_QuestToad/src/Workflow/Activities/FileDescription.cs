using System;
using System.IO;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// A file an activity uses or produces, and how it is described to the user (for example
	/// "Copy_1: report.csv" in an e-mail attachment list).
	/// </summary>
	[Serializable]
	public class FileDescription : ICloneable
	{
		public FileDescription()
		{
			Description = string.Empty;
			FileName = string.Empty;
		}

		public FileDescription(string fileName)
		{
			FileName = fileName ?? string.Empty;
			Description = FileName;
		}

		public string Description { get; set; }

		public string FileName { get; set; }

		public bool Exists
		{
			get { return !string.IsNullOrEmpty(FileName) && File.Exists(FileName); }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}

		public override string ToString()
		{
			return string.IsNullOrEmpty(Description) ? FileName : Description;
		}
	}
}
