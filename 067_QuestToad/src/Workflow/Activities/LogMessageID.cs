namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The icons of the automation log's messages.
	/// </summary>
	public static class LogMessageID
	{
		public const int Info = 487;
		public const int Warning = 199;
		public const int Verbose = 592;
		public const int Error = 0x1ee;
	}
}
