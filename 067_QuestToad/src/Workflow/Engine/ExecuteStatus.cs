namespace Quest.Toad.Workflow
{
	/// <summary>
	/// The state of a script run as the workflow service records it.
	/// </summary>
	public enum ExecuteStatus
	{
		Idle,
		Executing,
		Succeeded,
		Failed,
		CompletedWithErrors,
		Cancelled
	}
}
