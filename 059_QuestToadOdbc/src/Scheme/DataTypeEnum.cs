namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>
	/// How a definition's data is read: an ODBC catalog collection (Schema) or catalog function (Odbc),
	/// an SQL statement (Sql), a driver-specific call (Native), a command run for its result (Command).
	/// </summary>
	public enum DataTypeEnum
	{
		Schema,
		Sql,
		Odbc,
		OdbcConnection,
		Native,
		Command,
		ObjectList,
		Trl,
		xml,
		Unsupported
	}
}
