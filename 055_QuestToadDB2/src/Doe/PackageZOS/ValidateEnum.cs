using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PackageZOS
{
	/// <summary>
	/// Run is 0, so a field that was never set reads as Run.
	/// </summary>
	public enum ValidateEnum : int
	{
		[GlobalizedNameAttribute( "Run" )]
		Run,

		[GlobalizedNameAttribute( "Bind" )]
		Bind,
		// names the DB2 plug-in uses
		No,
		Yes,
	}
}
