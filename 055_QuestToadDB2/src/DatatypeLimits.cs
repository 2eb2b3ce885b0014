using Quest.Toad.Db;

namespace Quest.Toad.DB2
{
	/// <summary>Length limits of DB2 LUW built-in types by server version.</summary>
	public static class DatatypeLimits
	{
		/// <summary>Longest CHAR column in bytes: 254 up to 9.7, 255 from 10.</summary>
		public static int MaxCharSize(DatabaseVersion version)
		{
			return version != null && version >= Constants.Versions.V10 ? 255 : 254;
		}
	}
}
