namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
	/// <summary>failover_mode of an availability replica; None when not known.</summary>
	public enum EnumAvailabilityFailover
	{
		None = -1,
		Automatic = 0,
		Manual = 1
	}
}
