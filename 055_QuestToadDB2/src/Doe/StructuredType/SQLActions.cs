using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.StructuredType
{
	/// <summary>
	/// NoSql is 0, so a field that was never set reads as no SQL.
	/// </summary>
	public enum SQLActions : int
	{
		NoSql,

		ContainsSql,

		ReadSqlData,

		ModifiesSqlData,
		// names the DB2 plug-in uses
		ReadsSqlData,
	}
}
