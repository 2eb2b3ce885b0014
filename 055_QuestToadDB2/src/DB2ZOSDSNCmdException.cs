using System;

namespace Quest.Toad.DB2
{
	/// <summary>
	/// A DSN command could not be run on a z/OS subsystem (the stored procedures or components it
	/// needs are missing); names the connection it was run on.
	/// </summary>
	public class DB2ZOSDSNCmdException : Exception
	{
		public DB2ZOSDSNCmdException(string message, DB2ToadConnection connection) : base(message)
		{
			Connection = connection;
		}

		public DB2ToadConnection Connection { get; private set; }
	}
}
