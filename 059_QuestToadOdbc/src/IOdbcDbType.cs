namespace Quest.Toad.Odbc
{
	/// <summary>
	/// A connection that knows which database its ODBC driver reaches (the DBMS name, e.g. "PostgreSQL", "Netezza").
	/// </summary>
	public interface IOdbcDbType
	{
		string OdbcDBType { get; }
	}
}
