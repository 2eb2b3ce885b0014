/*
 * Declares delete and update actions with fixed values. None is 0 with no GlobalizedName text, and
 * the shared members keep equal numbers in both enums: NoAction 1, Restrict 2.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Constraint
{
	public enum OnDeleteOption
	{
		None = 0,

		[GlobalizedName("No Action")]
		NoAction = 1,

		[GlobalizedName("Restrict")]
		Restrict = 2,

		[GlobalizedName("Cascade")]
		Cascade = 3,

		[GlobalizedName("Set to Null")]
		SetToNull = 4
    }

    public enum OnUpdateOption
    {
        None = 0,

        [GlobalizedName("No Action")]
        NoAction = 1,

        [GlobalizedName("Restrict")]
        Restrict = 2
    }
}
