namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
	/// <summary>availability_mode of an availability replica.</summary>
	public enum EnumAvailabilityMode
	{
		AsynchronousCommit = 0,
		SynchronousCommit = 1
	}
}
