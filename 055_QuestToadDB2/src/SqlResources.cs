namespace Quest.Toad.DB2
{
	/// <summary>
	/// SQL texts of the DB2 plug-in kept apart from the code.
	/// </summary>
	internal static class SqlResources
	{
		/// <summary>
		/// The security table on z/OS: the same columns and key as on LUW, created in the QSTOAD
		/// database that CreateToadDatabaseSql makes.
		/// </summary>
		public const string CreateSecurityTableZOS =
			"CREATE TABLE QUESTSOFTWARE.TOADSECURITY (\n" +
			"  USERTYPE CHAR(1) NOT NULL,\n" +
			"  USERNAME VARCHAR(255) NOT NULL,\n" +
			"  TYPE VARCHAR(30) NOT NULL,\n" +
			"  NAME VARCHAR(255) NOT NULL,\n" +
			"  CONSTRAINT TOADSECURITY_PK PRIMARY KEY (USERTYPE, USERNAME, TYPE, NAME)\n" +
			") IN DATABASE QSTOAD";
	}
}
