namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
	/// <summary>synchronization_health of an availability replica or group; None when not known.</summary>
	public enum EnumAvailabilityHealthState
	{
		None = -1,
		NotHealthy = 0,
		PartiallyHealthy = 1,
		Healthy = 2
	}
}
