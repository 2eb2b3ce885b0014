namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
	/// <summary>role of an availability replica (sys.dm_hadr_availability_replica_states).</summary>
	public enum EnumAvailabilityReplicaRole
	{
		Resolving = 0,
		Primary = 1,
		Secondary = 2
	}
}
