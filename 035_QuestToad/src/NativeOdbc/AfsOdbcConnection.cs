namespace Quest.Toad.NativeOdbc
{
	/// <summary>
	/// A native ODBC connection to the application's own file storage source; the ODBC plug-in leaves
	/// its metadata checks out for it.
	/// </summary>
	public class AfsOdbcConnection : NativeOdbcConnection
	{
		public AfsOdbcConnection(string connectionString, bool returnExtraResultSetInfo, bool isMultithreadingEnabled)
			: base(connectionString, returnExtraResultSetInfo, isMultithreadingEnabled)
		{
		}
	}
}
