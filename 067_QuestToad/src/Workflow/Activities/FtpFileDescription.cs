namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// One file an FTP activity transfers: its name, the local and remote folders and the direction
	/// ("Upload" or "Download"). With a Description the file is a report of the script, found by
	/// that description, instead of a plain local file.
	/// </summary>
	public class FtpFileDescription
	{
		public string FileName { get; set; }

		public string Description { get; set; }

		public string LocalDirectory { get; set; }

		public string RemoteDirectory { get; set; }

		public string Operation { get; set; }

		public override string ToString()
		{
			return string.IsNullOrEmpty(Description) ? FileName : Description;
		}
	}
}
