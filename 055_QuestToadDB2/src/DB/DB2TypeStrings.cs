namespace Quest.Toad.DB2
{
	/// <summary>Connection type names the catalog queries are registered under (same values as DB.DB2Constants.DTYPE_*).</summary>
	public static class DB2TypeNames
	{
		public const string DB2 = DB.DB2Constants.DTYPE_DB2;
		public const string DB2ZOS = DB.DB2Constants.DTYPE_DB2ZOS;
	}

	/// <summary>Connection type names and object type path prefixes the Trls use.</summary>
	public static class DB2TypeStrings
	{
		public const string DB2 = DB.DB2Constants.DTYPE_DB2;
		public const string DB2ZOS = DB.DB2Constants.DTYPE_DB2ZOS;
		public const string CURSORTYPE = "CURSORTYPE";
	}

	/// <summary>First server versions of the catalog queries.</summary>
	public static class DB2VersionStrings
	{
		public const string V8 = DB.DB2Constants.VERSION_8;
		public const string V81 = DB.DB2Constants.VERSION_8_1;
		public const string V97 = "9.7";
	}
}
