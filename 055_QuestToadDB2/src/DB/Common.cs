namespace Quest.Toad.DB2.DB
{
	/// <summary>
	/// Connection type names the catalog queries are registered under, and the privilege column
	/// names of SYSCAT.PACKAGEAUTH / SYSIBM.SYSPACKAUTH the grant lists read.
	/// </summary>
	public static class Common
	{
		public const string DB2 = DB2Constants.DTYPE_DB2;
		public const string DB2ZOS = DB2Constants.DTYPE_DB2ZOS;

		public static class Columns
		{
			public const string Grantee = "GRANTEE";
			public const string Granteetype = "GRANTEETYPE";
			public const string Grantor = "GRANTOR";
			public const string Bindauth = "BINDAUTH";
			public const string Controlauth = "CONTROLAUTH";
			public const string Executeauth = "EXECUTEAUTH";
		}
	}
}
