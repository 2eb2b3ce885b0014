using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.DatasetTemplate
{
	/// <summary>
	/// User is the only member and is 0, so any unset field of this type already holds it.
	/// </summary>
	public enum DiskSpaceAllocationEnum
	{
		[GlobalizedName("User specified")]
		User = 0,
		// names the DB2 plug-in uses
		Absolute,
	}
}
