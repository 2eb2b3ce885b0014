namespace Quest.Toad.Workflow.Activities
{
	/// <summary>What must exist before an FTP activity runs its transfer.</summary>
	public enum FtpCondition
	{
		None,
		LocalDirectoryExists,
		LocalFileExists,
		RemoteDirectoryExists,
		RemoteFileExists
	}
}
