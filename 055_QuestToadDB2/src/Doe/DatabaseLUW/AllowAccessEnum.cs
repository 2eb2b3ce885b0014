/*
 * Lists access choices with fixed values: None 0, User 1, Group 2.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.DatabaseLUW
{
	public enum AllowAccessEnum
	{
		[GlobalizedName("None")]
		None = 0,

		[GlobalizedName("User")]
		User = 1,

		[GlobalizedName("Group")]
		Group = 2
	}
}
