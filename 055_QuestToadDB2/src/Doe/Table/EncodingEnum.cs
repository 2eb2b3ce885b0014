using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Table
{
	/// <summary>
	/// Default is 0, so a new field holds Default.
	/// </summary>
	public enum EncodingEnum : int
	{
		[GlobalizedNameAttribute( "Default" )]
		Default,

		[GlobalizedNameAttribute( "ASCII" )]
		ASCII,

		[GlobalizedNameAttribute( "UNICODE" )]
		Unicode
	}
}
